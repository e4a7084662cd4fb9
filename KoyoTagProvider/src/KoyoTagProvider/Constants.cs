namespace KoyoTagProvider
{
    /// <summary>
    /// Tags are addressed by their driver address as it stands; names that do not start with a
    /// letter get the sanitization prefix.
    /// </summary>
    class Constants
    {
        public static string addressPrefix = string.Empty;
        public static string sanitizationPrefix = "S_";
    }
}
