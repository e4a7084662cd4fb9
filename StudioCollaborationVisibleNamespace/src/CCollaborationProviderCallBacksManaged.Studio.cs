/*
 * Wraps a raw native callback-interface pointer in a disposable managed object that implements the
 * managed callback interface. The pointer is stored at construction and set to null by
 * ClearCallBacks or Dispose, and nothing here releases or counts references on the native object.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace StudioCollaborationVisibleNamespace
{
    /// <summary>
    /// Managed part of native ICollaborationProviderCallBacksStudio implementation.
    /// </summary>
    class CCollaborationProviderCallBacksManaged : SourceControl.ICollaborationProviderCallBacks, IDisposable
    {
        #region CCollaborationProviderCallBacksManaged

        //==========================================================================
        //                       CCollaborationProviderCallBacksManaged
        //==========================================================================
        public unsafe CCollaborationProviderCallBacksManaged(SourceControl.ICollaborationProviderCallBacksStudio* pCallBacks)
        {
            // The pointer is stored as given, with no null check.
            m_pCallBacks = pCallBacks;
        }

        private unsafe void ClearCallBacks()
        {
            m_pCallBacks = null;
        }

        /// <summary>
        /// Only a true argument clears the pointer; with false, the pointer keeps its value.
        /// </summary>
        protected unsafe virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
                m_pCallBacks = null;
        }

        public void Dispose()
        {
            // Passing true routes through the virtual overload, so a derived override runs too.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        /// <summary>
        /// Raw native pointer, null after Dispose() or ClearCallBacks(), so it must not be dereferenced after
        /// either.
        /// </summary>
        private unsafe SourceControl.ICollaborationProviderCallBacksStudio* m_pCallBacks;
    }
}
