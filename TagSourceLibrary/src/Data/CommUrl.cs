namespace TagSourceLibrary.Data
{
    /// <summary>
    /// Builds and Parse the commurl.
    /// </summary>
    public class CommURL
    {
        public enum Action { Read, Write, ReadWrite, NoAction };
        public enum Scan { Always, Screen, Auto, Normal, Cyclic };

        /// <summary>
        /// Builds the commurl.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="address">The address.</param>
        /// <param name="div">The div.</param>
        /// <param name="add">The add.</param>
        /// <param name="action">The action.</param>
        /// <param name="scan">The scan.</param>
        /// <param name="originalName">Name of the original.</param>
        /// <returns></returns>
        public static string StringFromParams(string device, string address, int div, int add, Action action, Scan scan, string originalName)
        {
            // The seven fields are joined with '/'. Only the three string fields escape '/', which
            // keeps the count at seven for ParamsFromString.
            return "SOURCE://" + ParseURLString(device) + "/" + ParseURLString(address) + "/" + div.ToString() + "/" + add.ToString() + "/" + action.ToString() + "/" + scan.ToString() + "/" + ParseURLString(originalName);
        }

        /// <summary>
        /// Parse the commurl.
        /// </summary>
        /// <param name="commurl">The commurl.</param>
        /// <param name="device">The device.</param>
        /// <param name="address">The address.</param>
        /// <param name="div">The div.</param>
        /// <param name="add">The add.</param>
        /// <param name="action">The action.</param>
        /// <param name="scan">The scan.</param>
        /// <param name="originalName">Name of the original.</param>
        public static void ParamsFromString(string commurl, out string device, out string address, out int div, out int add, out Action action, out Scan scan, out string originalName)
        {
            int i = commurl.IndexOf("://");
            // When "://" is missing, IndexOf returns -1 and the substring starts at index 2.
            string commStripped = commurl.Substring(i + 3);

            string[] parts = commStripped.Split(new char[] { '/' });
            // Exactly seven parts are required. A raw '/' inside a field would shift every later
            // part.
            if (parts.Length != 7)
            {
                throw new System.Exception("Invalid CommUrl");
            }
            
            device = parts[0].Replace(@"\u002F", "/");
            address = parts[1].Replace(@"\u002F", "/");
            div = int.Parse(parts[2]);
            add = int.Parse(parts[3]);
            // Parsing is case-sensitive and matches the names written by ToString.
            action = (Action)System.Enum.Parse(typeof(Action), parts[4]);
            scan = (Scan)System.Enum.Parse(typeof(Scan), parts[5]);
            originalName = parts[6].Replace(@"\u002F", "/");
        }

        /// <summary>
        /// Parses the URLString.
        /// </summary>
        /// <param name="str">The STR.</param>
        /// <returns></returns>
        private static string ParseURLString(string str)
        {
            return str.Replace("/", @"\u002F");
        }

    }
}
