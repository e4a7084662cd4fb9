/*
 * Tracks proxies built through a shared factory and lets the runtime find assemblies in registered
 * directories. The static constructor registers the executing assembly's folder, and that first
 * AddResolvePath call hooks ResolveAssembly into AssemblyResolve until domain unload or process
 * exit. Create records each non-null proxy under listLock. Destroy and DisposeManaged terminate
 * and then dispose proxies, swallowing failures so one broken proxy does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using ElleLix.Visualization.Graphics.MAContractsLib;

namespace ElleLix.Visualization.Graphics.ModelProxyLibrary
{
    internal class FactoryBase : DisposeBase
    {
        private static List<string> resolvePath;
        /// <summary>
        /// Copy of resolvePath, rebuilt on each addition and read by ResolveAssembly without taking
        /// pathLock.
        /// </summary>
        private static string[] resolvePathArr;
        private static readonly object pathLock;
        private static bool isRegisteredResolvePath;
        /// <summary>
        /// Proxies returned by Create and not yet destroyed; guarded by listLock.
        /// </summary>
        private List<IModelProxy> factoryInstances;

        static FactoryBase()
        {
            isRegisteredResolvePath = false;
            pathLock = new object();

            resolvePath = new List<string>();
            // The library's own folder is therefore always the first directory probed.
            AddResolvePath(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
        }

        private readonly object listLock = new object();

        public FactoryBase()
        {
            this.factoryInstances = new List<IModelProxy>();
            this.RegisterDomainUnloadAutoDispose();
        }

        protected override void DisposeManaged()
        {
            lock (listLock)
            {
                // Exceptions are ignored per call, so every proxy gets both a Terminate and a
                // Dispose attempt.
                foreach (var item in factoryInstances)
                {
                    try
                    {
                        item.Terminate();
                    }
                    catch
                    {
                    }

                    try
                    {
                        item.Dispose();
                    }
                    catch
                    {
                    }
                }

                this.factoryInstances.Clear();
                this.factoryInstances = null;
            }

            base.DisposeManaged();
        }

        public static void AddResolvePath(string path)
        {
            lock (pathLock)
            {
                // Runs only once. domainUnload is declared first so the lambda can remove itself
                // from both events, along with the resolve handler.
                if (!isRegisteredResolvePath)
                {
                    isRegisteredResolvePath = true;

                    ResolveEventHandler assemblyResolve = new ResolveEventHandler(ResolveAssembly);
                    AppDomain.CurrentDomain.AssemblyResolve += assemblyResolve;

                    EventHandler domainUnload = null;
                    domainUnload = (_, __) =>
                    {
                        AppDomain.CurrentDomain.DomainUnload -= domainUnload;
                        AppDomain.CurrentDomain.ProcessExit -= domainUnload;
                        AppDomain.CurrentDomain.AssemblyResolve -= assemblyResolve;
                    };
                    AppDomain.CurrentDomain.DomainUnload += domainUnload;
                    AppDomain.CurrentDomain.ProcessExit += domainUnload;
                }

                // Duplicates are skipped by exact, case-sensitive comparison, so differently cased
                // spellings of one folder are both stored.
                if (!resolvePath.Contains(path))
                {
                    resolvePath.Add(path);
                    resolvePathArr = resolvePath.ToArray();
                }
            }
        }

        /// <summary>
        /// Note: Using lock for called in multithreads environment
        /// </summary>
        public T Create<T>(Func<T> creatingFunc, T defaultValue)
            where T : IModelProxy
        {
            try
            {
                // A null result or any exception yields defaultValue, which is not tracked;
                // exceptions are logged, not rethrown.
                T ret = creatingFunc.Invoke();
                if (ret == null)
                {
                    return defaultValue;
                }

                lock (listLock)
                {
                    factoryInstances.Add(ret);
                }

                return ret;
            }
            catch (Exception ex)
            {
                Extensions.LogToSmc(ex, "Create", false, false, false);
            }

            return defaultValue;
        }

        /// <summary>
        /// Works on any proxy, tracked or not, ignoring failures in Terminate and Dispose, then
        /// stops tracking it.
        /// </summary>
        public void Destroy(IModelProxy proxy)
        {
            try
            {
                proxy.Terminate();
            }
            catch
            {
            }

            try
            {
                proxy.Dispose();
            }
            catch
            {
            }

            lock (listLock)
            {
                if (factoryInstances.Contains(proxy))
                {
                    factoryInstances.Remove(proxy);
                }
            }
        }

        /// <summary>
        /// Returning null lets the load fail as usual. An existing file path given as the name is
        /// loaded directly. Otherwise the simple name becomes a .dll file name, searched for in
        /// each registered directory in order, and the first hit wins.
        /// </summary>
        internal static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            string name = args.Name.Replace("\\\\", "\\");

            // The name request from mscorlib is missing first and last " symbol.
            if (name.StartsWith("\"", StringComparison.OrdinalIgnoreCase))
            {
                // Drops the quote at each end.
                name = name.Substring(1, name.Length - 2);
            }

            string[] nameArray = name.Split(new char[] { ',' });
            string fileName = nameArray[0];
            if (nameArray.Length >= 3)
            {
                string cultureInfo = nameArray[2];
                if (fileName.EndsWith(".resources", StringComparison.OrdinalIgnoreCase) && !cultureInfo.EndsWith("neutral", StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
            }

            if (File.Exists(name))
            {
                return LoadFrom(name);
            }

            // Foo.Bar becomes Foo.Bar.dll, and Foo.dll stays Foo.dll rather than Foo.dll.dll.
            fileName = Path.GetFileName(fileName);
            fileName = fileName != null && fileName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase)
                           ? Path.GetFileNameWithoutExtension(fileName)
                           : fileName;
            fileName = fileName + ".dll";

            var pathArr = resolvePathArr.Clone() as string[];
            if (pathArr != null)
            {
                foreach (var item in pathArr)
                {
                    string filePath = Path.Combine(item, fileName);
                    if (File.Exists(filePath))
                    {
                        return LoadFrom(filePath);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A file that is not a valid assembly is traced and reported as null; other load errors
        /// reach the caller.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Reliability",
            "CA2001:AvoidCallingProblematicMethods",
            MessageId = "System.Reflection.Assembly.LoadFrom")]
        private static Assembly LoadFrom(string filePath)
        {
            Assembly ret = null;
            try
            {
                ret = Assembly.LoadFrom(filePath);
            }
            catch (BadImageFormatException)
            {
                System.Diagnostics.Trace.TraceError("Error to load assembly");
            }

            return ret;
        }
    }
}
