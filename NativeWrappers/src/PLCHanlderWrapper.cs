using System;
using System.Linq;

namespace NativeWrappers
{
	public partial class PLCHanlderWrapper : IDisposable
	{
		#region " METHODS "

		/// <summary>
		/// Virtual so derived classes can extend cleanup; the native step runs only when disposing
		/// is true, so a false call releases nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				FreeNativeHandler();
			}
		}

		/// <summary>
		/// Cleanup of the native part of the PLCHandler
		/// Deallocation function for m_pPlcHandler
		/// </summary>
		//See: http://msdn.microsoft.com/en-us/library/System.IDisposable.aspx
		public void Dispose()
		{
			// Call the virtual Dispose method to use the dispose pattern
			Dispose(true);
			// System.GC.SuppressFinalize is called to revent the finalizer
			// from calling twice.
			//
			// The finalizer isn't explicitly overridden in this class, but is
			// called through inheritance.
			//
			// This line is required to avoid the execution of the finalizer even if Dispose 
			// has been called.
			System.GC.SuppressFinalize(this);
		}
				
		#endregion
		#region " MEMBERS "

		/// <summary>
		/// Raw native pointer the garbage collector does not track, so its release depends on
		/// Dispose.
		/// </summary>
		protected unsafe CEasyPLCHandler* m_pPlcHandler;
		// not the greatest way to use the object member ...
		protected static System.Object m_GetAllItemsLock = new System.Object();

		protected int m_nLastGetAllItemsStatus;
		#endregion

	}

}
