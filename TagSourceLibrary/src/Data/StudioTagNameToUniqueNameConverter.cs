using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace TagSourceLibrary.Data
{
    /// <summary>
    /// Converts a Studio tag name to a Unique Name.
    /// </summary>
    class StudioTagNameToUniqueNameConverter
    {
        private string _uniqueName;
        private string _studioTagName;
        /// <summary>
        /// This counter spans every dot-separated part, so markers are numbered across the whole
        /// name, not per part.
        /// </summary>
        private int _indexCount;
        /// <summary>
        /// This matches a prefix with optional "_digits" suffixes and an optional trailing
        /// "[word]". For example, "Tank_2_5" gives the prefix "Tank" and the indexes 2 and 5.
        /// </summary>
        private String _regex = "^((?'prefix'\\w+?)((_(?'indexes'\\d{1,20}))+)?(\\[(?'iindex'\\w+?)\\])?)$";

        /// <summary>
        /// Initializes a new instance of the <see cref="StudioTagNameToUniqueNameConverter"/> class.
        /// </summary>
        /// <param name="studioTagName">Name of the studio tag.</param>
        public StudioTagNameToUniqueNameConverter(string studioTagName) {
            _indexCount = 0;
            _studioTagName = studioTagName;
            _uniqueName = ReplaceIndices();
        }

        /// <summary>
        /// Gets the name of the unique.
        /// </summary>
        /// <value>The name of the unique.</value>
        public string UniqueName {
            get { return _uniqueName; }
        }   

        /// <summary>
        /// Replaces the match.
        /// </summary>
        /// <param name="m">The m.</param>
        /// <returns></returns>
        private string ReplaceMatch(Match m) {
            if (m == null) {
                return "invalid match";
            }

            StringBuilder to = new StringBuilder(128);
            to.Append(m.Groups["prefix"].Value);

            if (m.Groups["indexes"].Captures.Count > 0) {
                to.Append("[");
                foreach(Capture cp in m.Groups["indexes"].Captures)
                {
                	// For "Tank_2_5" this emits "Tank[%%0:2%%,%%1:5%%]". int.Parse throws on a run
                	// of digits larger than int, even though the regex allows up to 20 digits.
                	to.Append(PlaceHolders.GetIndexAndPositionMarker(_indexCount, int.Parse(cp.Value)));
                	to.Append(",");
                	_indexCount++;
                }
                
                // When a bracketed index follows, the trailing comma stays and "?" takes its
                // place, giving for example "Tank[%%0:2%%,?]".
                if (m.Groups["iindex"].Captures.Count == 1) {
                    to.Append("?");
                }
                else {
                    // Removes the trailing comma left by the loop.
                    to.Remove(to.Length - 1, 1);
                }
                to.Append("]");
            }

            return to.ToString();
        }

        /// <summary>
        /// Replaces the indices
        /// </summary>
        /// <returns></returns>
        private string ReplaceIndices() {
            string[] parts = _studioTagName.Split('.');            
            StringBuilder sb = new StringBuilder(128);

            foreach (string part in parts)
            {
                if (!(Regex.IsMatch(part, _regex)))
                {
                    sb.Append(part);					                    
                }
                else
                {
                    sb.Append(ReplaceMatch(Regex.Match(part, _regex)));
                }
                sb.Append(".");
            }

            // Drops the final "."; Split always returns at least one part, so the builder is never
            // empty here.
            sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }
    }
}
