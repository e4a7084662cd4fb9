// Stand-in for the classic OPC DA client wrapper: OPC.Common.ComApi, the COM helpers the client calls.
namespace OPC.Common
{
    public static class ComApi
    {
        /// <summary>Name of this computer, as a local server address gives it.</summary>
        public static string GetComputerName()
        {
            return System.Environment.MachineName;
        }
    }
}
