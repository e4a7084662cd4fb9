/*
 * Holds one native client pointer and a lock object, both static and so shared by all instances;
 * explicit disposal calls ReleaseClient.
 */
using System;
using System.Runtime.InteropServices;

namespace ElleLix
{
	internal partial class ManagedClientPtr : IDisposable
	{
		private static unsafe ClientApp* ptrClient;

		private static object @lock;

		public ManagedClientPtr()
		{
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// ReleaseClient runs only when disposing is true, as when the public Dispose() calls
			// this.
			if (disposing)
			{
				ReleaseClient();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
