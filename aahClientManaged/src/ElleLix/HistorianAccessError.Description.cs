using System.Text.RegularExpressions;

namespace ElleLix
{
    public partial class HistorianAccessError
    {
        /// <summary>
        /// Sets the description of the error code: its name in words, e.g. "Invalid Time Range" for
        /// InvalidTimeRange, or the bare number of a code without a name.
        /// </summary>
        private void SetCustomErrorDescription()
        {
            _errorDescription = Regex.Replace(_errorCode.ToString(), "(?<=[a-z0-9])(?=[A-Z])", " ");
        }
    }
}
