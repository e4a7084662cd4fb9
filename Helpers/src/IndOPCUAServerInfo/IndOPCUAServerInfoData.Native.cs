/*
 * Releases the native server information held in m_pServerInfoData through IndStudio.dll. The
 * pointer is cleared after freeing, so a repeated call does nothing.
 */
using System.Runtime.InteropServices;

namespace IndOPCUAServerInfo
{
    public partial class IndOPCUAServerInfoData
    {
        [DllImport("IndStudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void IndOPCUAServerInfoData_free(COPCUaServerInfoData* pServerInfoData);

        private unsafe void FreeServerInfoData()
        {
            if (m_pServerInfoData != null)
            {
                IndOPCUAServerInfoData_free(m_pServerInfoData);
                m_pServerInfoData = null;
            }
        }
    }
}
