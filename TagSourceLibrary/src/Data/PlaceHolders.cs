using System;

namespace TagSourceLibrary.Data
{
    /// <summary>
    /// A class of indexer marker manager. 
    /// </summary>
    public static class PlaceHolders
    {
        /// <summary>
        /// The index marker used by the indexer to get the offset.
        /// Text that goes after the studio string %%i%%
        /// </summary>
        public const string IndexMarker = "%%i%%";

        /// <summary>
        /// Contains the member name of the structure that explains this particular tag substitution.
        /// </summary>
        public const string MemberMarker = "%%m%%";

        /// <summary>
        /// Contains the member commurl that explains this particular global tag substitution.
        /// </summary>
        public const string MemberCommUrlMarker = "%%mcurl%%";

        /// <summary>
        /// Gets the array index.
        /// </summary>
        /// <param name="arrayIndex">Index of the array.</param>
        /// <returns></returns>
        public static string GetArrayIndex(int arrayIndex)
        {
            // For example, 3 gives "%%3%%".
            return string.Format("%%{0}%%", arrayIndex);
        }

        /// <summary>
        /// Gets the index and position marker.
        /// </summary>
        /// <param name="arrayIndex">Index of the array.</param>
        /// <param name="arrayPosition">The array position.</param>
        /// <returns></returns>
        public static string GetIndexAndPositionMarker(int arrayIndex, int arrayPosition)
        {
            // For example, (0, 2) gives "%%0:2%%". StudioTagNameToUniqueNameConverter uses this to
            // mark the n-th index and its value.
            return string.Format("%%{0}:{1}%%", arrayIndex, arrayPosition);
        }

        /// <summary>
        /// Replaces the %%i%% index placeholder by question mark.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string ReplaceIndexPlaceholderByQuestionmark(string value)
        {
            value = value.Replace(PlaceHolders.IndexMarker, "?");
            // Only the all-lower and all-upper spellings are replaced. Mixed case such as "%%I%%"
            // is left as it is.
            value = value.Replace(PlaceHolders.IndexMarker.ToUpper(), "?");
            return value;
        }

    }
}
