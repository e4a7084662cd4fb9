/*
 * Converts between the name forms of a tag using text and regular-expression substitution. Source
 * names carry index placeholders, unique names carry %%index:position%% markers, and studio tag
 * names carry plain position numbers. Several methods read a unique name's index-to-position map
 * through IndexAndPositionsFromUniqueName and substitute it into another name or a comm URL. The
 * others work the other way, parsing numbers out of a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TagSourceLibrary.Data;


namespace TagSourceLibrary
{
    public static class TagNameConverter
    {
        /// <summary>
        /// Markers without a position, and all other text, stay as they are.
        /// </summary>
        public static string SourceNameFromUniqueName(string tagUniqueName)
        {
            // %%4:8%% -> %%4%%
            string sourceName = Regex.Replace(tagUniqueName, @"%%(\d+)\:\d+%%", "%%$1%%");

            return sourceName;
        }
        /// <summary>
        /// Index i takes its position from indices[i], reading the array in order from index 0;
        /// placeholders for higher indices stay unreplaced, and a null array throws.
        /// </summary>
        public static string UniqueNameFromSourceName(string tagSourceName, int[] indices)
        {
            string uniqueName = tagSourceName;
            for (int i = 0; i < indices.Length; ++i)
            {
                uniqueName = uniqueName.Replace(PlaceHolders.GetArrayIndex(i), PlaceHolders.GetIndexAndPositionMarker(i, indices[i]));
            }

            return uniqueName;
        }

        /// <summary>
        /// Every digit run inside every bracket pair is collected in order, so "A[3,4]B[5]" yields
        /// {3, 4, 5}; a name without brackets yields an empty array, and a run too large for int
        /// makes int.Parse throw.
        /// </summary>
        public static int[] GetArraySizesFromBrowseName(string tagBrowseName)
        {
            List<int> sizes = new List<int>();

            for (Match m = Regex.Match(tagBrowseName, @"\[(.*?)\]"); m.Success; m = m.NextMatch())
            {
                string s = m.Groups[1].Captures[0].Value;
                for (Match m2 = Regex.Match(s, @"(\d+)"); m2.Success; m2 = m2.NextMatch())
                {
                    sizes.Add(int.Parse(m2.Groups[1].Captures[0].Value));
                }
            }

            return sizes.ToArray();
        }

        /// <summary>
        /// The array holds only the positions, one per marker, with the indices dropped.
        /// </summary>
        public static int[] GetArrayPositionsFromUniqueName(string tagUniqueName)
        {
            int[] posArray;
            Dictionary<int, int> indices_positions = IndexAndPositionsFromUniqueName(tagUniqueName);

            posArray = new int[indices_positions.Count];
            indices_positions.Values.CopyTo(posArray, 0);

            return posArray;
        }
        public static string StudioTagNameFromUniqueName(string tagUniqueName)
        {
            // Spaces are removed first so markers match. Each marker, with its leading [ or comma,
            // an optional ",?" and an optional ], becomes "_" plus its position:
            // "Tag[%%0:3%%,%%1:7%%]" turns into "Tag_3_7". Any leftover "[?]" is then dropped.
            tagUniqueName = tagUniqueName.Replace(" ", "");
            //              %79:6%   or   %%5:6%    ,44%
            string s = 
                System.Text.RegularExpressions.Regex.Replace(tagUniqueName, @"(?:\[|,)%%\d+:(\d+)%%(?:,\?)?(?:\])?", "_$1");
            s = s.Replace("[?]", "");
            return s;
        }
        public static string StudioTagNameFromUniqueAndTargetName(string tagUniqueName, string tagTargetName)
        {
            // Each index placeholder in the target name is replaced by its plain decimal position
            // from the unique name's markers.
            Dictionary<int, int> indices_positions = IndexAndPositionsFromUniqueName(tagUniqueName);

            foreach(KeyValuePair<int,int> indexPosition in indices_positions)
            {
                tagTargetName = tagTargetName.Replace(PlaceHolders.GetArrayIndex(indexPosition.Key), indexPosition.Value.ToString());
            }

            return tagTargetName;
        }
        public static string UniqueNameFromInstanceOriginalName(string tagInstanceOriginalName)
        {
            return PlaceHolders.ReplaceIndexPlaceholderByQuestionmark(tagInstanceOriginalName);
        }

        public static string MergeCommUrlWithUniqueName(string commUrl, string tagUniqueName)
        {
            string dev_source_addr, dev_target_addr, dev_conn_addr;
            int dataLen, daType;
            CommURL.Action act;
            CommURL.Scan scan;

            // The comm URL is split into its parts and rebuilt afterwards. Only the target address
            // and the connection address change: the target gets plain position numbers, the
            // connection address gets index:position markers.
            CommURL.ParamsFromString(commUrl, out dev_source_addr, out dev_target_addr, 
                out dataLen, out daType, out act, out scan, out dev_conn_addr);

            Dictionary<int, int> indices_positions = IndexAndPositionsFromUniqueName(tagUniqueName);

            foreach (KeyValuePair<int, int> indexPosition in indices_positions)
            {
                dev_target_addr = dev_target_addr.Replace(PlaceHolders.GetArrayIndex(indexPosition.Key), string.Format("{0}", indexPosition.Value));
                dev_conn_addr = dev_conn_addr.Replace(PlaceHolders.GetArrayIndex(indexPosition.Key), PlaceHolders.GetIndexAndPositionMarker(indexPosition.Key, indexPosition.Value) );
            }

            return CommURL.StringFromParams(dev_source_addr, dev_target_addr, dataLen, daType, act, scan, dev_conn_addr);
        }
        public static string UniqueNameFromStudioTagName(string studioTagName)
        {
            StudioTagNameToUniqueNameConverter c = new StudioTagNameToUniqueNameConverter(studioTagName);
            return c.UniqueName;
        }

        public static string UniqueNameFromProviderNames(string sourceName, string targetName, string studioTagName)
        {
            // Each %%n%% in the target name becomes a digit capture group, and the groups are read
            // left to right as indices 0, 1, ...: target "Motor_%%0%%_%%1%%" against "Motor_3_7"
            // gives {3, 7} for the source name.
            string regExTargetName = Regex.Replace(targetName, @"%%(\d+)%%", @"(\d+)");
            Match m = Regex.Match(studioTagName, regExTargetName);
            if (m.Success)
            {
                // The regexp gives us back parameters as strings... We have to convert
                // them to int, just to convert them back to string...
                List<int> indices = new List<int>();
                for (int i = 1; i < m.Groups.Count; ++i)
                {
                    indices.Add(int.Parse(m.Groups[i].Captures[0].Value));
                }
                return TagNameConverter.UniqueNameFromSourceName(sourceName, indices.ToArray());
            }
            return sourceName; // There was no match, the source name is used as it is...
        }

        internal static Dictionary<int,int> IndexAndPositionsFromUniqueName(string tagUniqueName)
        {
            Dictionary<int, int> indices_positions = new Dictionary<int, int>();

            for (Match m = Regex.Match(tagUniqueName, @"%%(\d+)\:(\d+)%%"); m.Success; m = m.NextMatch())
            {
                int index = int.Parse(m.Groups[1].Captures[0].Value);
                int pos = int.Parse(m.Groups[2].Captures[0].Value);
                // Dictionary.Add throws ArgumentException when the same index appears in two
                // markers.
                indices_positions.Add(index, pos);
            }

            return indices_positions;
        }

    }
}
