/*
 * Wraps a native worksheet pointer in IndStudioDocument and a native document enumerator pointer
 * in IndStudioDocumentEnumerator, each released by its own free call through the dispose pattern.
 * Only Dispose(true) frees anything, and each pointer is set to null after it is freed, so later
 * Dispose calls skip it.
 */
using System;
using System.Data.OleDb;
using System.Resources;

namespace IndWorkSheet
{
    public partial class IndStudioDocument : IDisposable
    {
        private unsafe CIndWorkSheetData* m_pWorkSheetData;

        protected virtual void Dispose(bool disposing)
        {
            unsafe
            {
                if (disposing)
                {
                    if (m_pWorkSheetData != null)
                    {
                        IndWorkSheetData_free(m_pWorkSheetData);
                        // Clearing the pointer turns a second Dispose into a no-op instead of
                        // freeing the same native memory twice.
                        m_pWorkSheetData = null;
                    }
                }
            }
        }

        public void Dispose()                           //实现 IDisponsable 接口的 Dispose 函数
        {
            Dispose(true);
            GC.SuppressFinalize(this);                 //释放后不再调用 finalize 函数
        }
    }

    public partial class IndStudioDocumentEnumerator : IDisposable
    {
        private unsafe CIndStudioDocumentEnumeratorData* m_pDocumentEnumeratorData;

        protected virtual void Dispose(bool disposing)
        {
            unsafe
            {
                if (disposing)
                {
                    if (m_pDocumentEnumeratorData != null)
                    {
                        IndStudioDocumentEnumerator_free(m_pDocumentEnumeratorData);
                        // Same null reset as the document, so the enumerator is never freed twice.
                        m_pDocumentEnumeratorData = null;
                    }
                }
            }
        }

        public void Dispose()                           //实现 IDisponsable 接口的 Dispose 函数
        {
            Dispose(true);
            GC.SuppressFinalize(this);                 //释放后不再调用 finalize 函数
        }
    }
}
