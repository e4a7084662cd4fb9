// Stand-in for Xi.Common.Support.FaultStrings (OPC Xi support library): the text of an Xi status code.
namespace Xi.Common.Support
{
    public static class FaultStrings
    {
        /// <summary>"Good" for status 0, else the code in hexadecimal.</summary>
        public static string Get(uint statusCode)
        {
            return statusCode == 0 ? "Good" : "Status 0x" + statusCode.ToString("X8");
        }
    }
}
