/*
 * Owns a native server info pointer and releases it through FreeServerInfoData when Dispose is
 * called; Dispose(false) frees nothing.
 */
using System;

namespace IndOPCUAServerInfo
{
    public partial class IndOPCUAServerInfoData : IDisposable
    {
        private unsafe COPCUaServerInfoData* m_pServerInfoData;

        protected virtual void Dispose(bool disposing)
        {
            unsafe
            {
                // Only this branch releases native memory; an override can add its own cleanup
                // around it.
                if (disposing)
                {
                    FreeServerInfoData();
                }
            }
        }

        public void Dispose()                           //实现 IDisponsable 接口的 Dispose 函数
        {
            Dispose(true);
            GC.SuppressFinalize(this);                 //释放后不再调用 finalize 函数
        }

    };
}
