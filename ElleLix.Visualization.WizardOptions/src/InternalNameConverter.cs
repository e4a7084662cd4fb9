/*
 * Gives each option name a short generated internal name (O1, O2, and so on) and keeps two
 * dictionaries as exact inverses, so either name can be found from the other. A name gets its
 * internal name on first request and keeps it afterwards. Clear drops every pair and restarts the
 * numbering.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace ElleLix.Visualization.WizardOptions
{
    public class InternalNameConverter
    {
        #region // Data Members
        Dictionary<string, string> dictOptionToInternalNames = new Dictionary<string, string>();
        Dictionary<string, string> dictInternalToOptionNames = new Dictionary<string, string>();
        /// <summary>
        /// Counter behind GenerateInternalName. It starts at 0, so the first name handed out is O1,
        /// and it returns to 0 on Clear.
        /// </summary>
        int lastPostfix;
        #endregion // Data Members

        #region // Properties
        /// <summary>
        /// Anything assigned through these setters must keep the two dictionaries as inverses of
        /// each other, or lookups in one direction will miss.
        /// </summary>
        internal Dictionary<string, string> DictOptionToInternalNames
        {
            get { return dictOptionToInternalNames; }
            set { dictOptionToInternalNames = value; }
        }
        internal Dictionary<string, string> DictInternalToOptionNames
        {
            get { return dictInternalToOptionNames; }
            set { dictInternalToOptionNames = value; }
        }
        #endregion // Properties

        #region // Methods
        public string GetInternalName(string optionName)
        {
            // Null, empty or whitespace-only names map to the empty string and are never stored.
            if (string.IsNullOrWhiteSpace(optionName))
                return string.Empty;

            string internalName;
            // The lookup, the generation and both inserts all happen under one lock, so two
            // threads asking for the same new name cannot both add it.
            lock (this)
            {
                // Keys compare case-sensitively, so "Opt" and "opt" get different internal names.
                if (DictOptionToInternalNames.TryGetValue(optionName, out internalName))
                    return internalName;

                //Create new Internal Name for the option.
                internalName = GenerateInternalName();
                DictOptionToInternalNames.Add(optionName, internalName);
                DictInternalToOptionNames.Add(internalName, optionName);
            }

            return internalName;
        }
        public string GetOptionName(string internalName)
        {
            if (string.IsNullOrWhiteSpace(internalName))
                return string.Empty;

            string optionName = string.Empty;
            // On a miss, TryGetValue sets the out value to null, so an unknown internal name
            // returns null rather than the empty string.
            DictInternalToOptionNames.TryGetValue(internalName, out optionName);

            return optionName;
        }

        public void Clear()
        {
            DictOptionToInternalNames.Clear();
            DictInternalToOptionNames.Clear();
            lastPostfix = 0;
        }

        private string GenerateInternalName()
        {
            return string.Format(CultureInfo.InvariantCulture, "O{0}", Interlocked.Increment(ref lastPostfix));
        }
        #endregion // Methods
    }
}
