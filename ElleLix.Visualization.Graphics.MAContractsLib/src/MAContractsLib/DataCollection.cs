using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace ElleLix.Visualization.Graphics.MAContractsLib
{
    /// <summary>
    /// The data collection class (inherited from ObservableCollection).
    /// </summary>
    /// <typeparam name="T">The data type.</typeparam>
    public class DataCollection<T> : ObservableCollection<T>, IDisposable where T : IDisposable
    {
        /// <summary>
        /// WPF assembly name.
        /// </summary>
        private const string PresentationFrameworkAssemblyName = "PresentationFramework";

        /// <summary>
        /// The data binding operation system type.
        /// </summary>
        private const string BindingOperationsTypeName = "System.Windows.Data.BindingOperations";

        /// <summary>
        /// The data binding operation method for enable cross thread data binding synchronization.
        /// </summary>
        private const string EnableCollectionSyncMethodName = "EnableCollectionSynchronization";

        /// <summary>
        /// The enable collection synchronization method.
        /// </summary>
        private static MethodInfo enableCollectionSynchronizationMethod;

        /// <summary>
        /// Whether the collection has been disposed.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// The lock object.
        /// </summary>
        private object collectionLock = new object();

        /// <summary>
        /// Enables the data binding synchronization. work > SWE15xSP1Rev1
        /// </summary>
        /// <remarks>Compatible in .Net 3.5!!!.</remarks>
        public void EnableCollectionSynchronization()
        {
            // The method is looked up by reflection once and cached in a static field, which
            // exists separately for each closed generic type. A failed lookup caches nothing, so
            // the next call repeats it.
            if (enableCollectionSynchronizationMethod == null)
            {
                string msg = string.Empty;
                Assembly wpfAssembly = null;
                try
                {
                    // Only a PresentationFramework reference of the entry assembly is found.
                    // GetEntryAssembly can return null, and the resulting exception is caught and
                    // logged below.
                    var referencedAssemblies = Assembly.GetEntryAssembly().GetReferencedAssemblies();
                    var targetAssemblies =
#pragma warning disable SA1129
                        from name in referencedAssemblies
#pragma warning restore SA1129
                        where string.Equals(name.Name, PresentationFrameworkAssemblyName, StringComparison.CurrentCultureIgnoreCase)
                        select name;
                    // The first matching reference is loaded.
                    if (targetAssemblies != null && targetAssemblies.Count() > 0)
                    {
                        wpfAssembly = Assembly.Load(targetAssemblies.First());
                    }
                }
                catch (Exception excp)
                {
                    msg = excp.Message;
                }

                if (wpfAssembly == null)
                {
                    Diagnostics.Logger.LogWarning(
                        () => "[AlarmDataCollection] Enable collection synchronization failed. Cannot get PresentationFramework assembly."
                           + (string.IsNullOrEmpty(msg) ? string.Empty : " Message: " + msg));
                    return;
                }

                Type dataBindingOperation = null;
                try
                {
                    dataBindingOperation = wpfAssembly.GetType(BindingOperationsTypeName);
                }
                catch (Exception excp)
                {
                    msg = excp.Message;
                }

                if (dataBindingOperation == null)
                {
                    Diagnostics.Logger.LogWarning(
                        () => "[AlarmDataCollection] Enable collection synchronization failed. Cannot get type: System.Windows.Data.BindingOperations."
                           + " Please make sure the execution is WPF and .NET version later than 4.5."
                           + (string.IsNullOrEmpty(msg) ? string.Empty : " Message: " + msg));
                    return;
                }

                try
                {
                    // The overload taking a collection and a lock object is selected.
                    enableCollectionSynchronizationMethod =
                        dataBindingOperation.GetMethod(
                            EnableCollectionSyncMethodName,
                            new Type[] { typeof(System.Collections.IEnumerable), typeof(object) });
                }
                catch (Exception excp)
                {
                    msg = excp.Message;
                }

                if (enableCollectionSynchronizationMethod == null)
                {
                    Diagnostics.Logger.LogWarning(
                        () =>
                        "[AlarmDataCollection] Enable collection synchronization failed. Cannot get method: EnableCollectionSynchronization from type:System.Windows.Data.BindingOperations."
                        + " Please make sure the execution is WPF and .NET version later than 4.5."
                        + (string.IsNullOrEmpty(msg) ? string.Empty : " Message: " + msg));
                    return;
                }
            }

            // The collection is registered with its private lock, and Dispose takes that same lock
            // while disposing the items.
            enableCollectionSynchronizationMethod.Invoke(null, new object[] { this, collectionLock });
        }

        /// <summary>
        /// Dispose the intersting of this data collection.
        /// </summary>
        /// <param name="disposing">
        /// Type: System.Boolean.
        /// Check if dispose all the managed objects.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Items are disposed only when disposing is true. On the finalizer path only the flag
            // is set, since the items may already have been finalized.
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    lock (this.collectionLock)
                    {
                        foreach (T item in this)
                        {
                            if (item != null)
                            {
                                item.Dispose();
                            }
                        }
                    }

                    // ClearItems runs outside the lock and raises the collection reset
                    // notification.
                    this.ClearItems();
                }

                this.disposedValue = true;
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="DataCollection{T}" /> class.
        /// </summary>
        ~DataCollection()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            this.Dispose(false);
        }

        /// <summary>
        /// Dispose the managed and unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            this.Dispose(true);
            // Suppressing finalization after a full dispose keeps the finalizer from running
            // Dispose(false) later.
            GC.SuppressFinalize(this);
        }
    }
}
