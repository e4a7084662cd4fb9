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
                    // Frees the native worksheet data; after the dispose call, GC.SuppressFinalize
                    // stops any finalizer from running.
                    IndWorkSheetData_free(m_pWorkSheetData);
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
                    // Frees the native enumerator data only when disposing is true; a false call
                    // frees nothing.
                    IndStudioDocumentEnumerator_free(m_pDocumentEnumeratorData);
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
