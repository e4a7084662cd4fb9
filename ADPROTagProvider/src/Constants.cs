/*
 * String constants for tag prefixes and the colon separator.
 */
namespace ADPROTagProvider
{
    public class Constants
    {
        public const string Prefix = "TAG:";
        public const string SanitizationPrefix = "P_";
        public const string Colon = ":";
    }
}
