namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Globalization;
    using System.Xml;
    using ElleLix.Diagnostics;

    /// <summary>
    /// Provides the functionality to validate FormatStyle Xml data with predefined data.
    /// </summary>
    public static class FormatStyleXmlValidator
    {
        /// <summary>
        /// ID attribute name.
        /// </summary>
        private const string XMLIDENTITY = "ID";

        /// <summary>
        /// Name attribute name.
        /// </summary>
        private const string XMLNAME = "Name";

        /// <summary>
        /// FormatStyle Node name.
        /// </summary>
        private const string XMLNODE = "FS";

        /// <summary>
        /// Format Type  attribute name.
        /// </summary>
        private const string XMLFORMATTYPE = "FormatType";

        /// <summary>
        /// Id for Real numeric format style
        /// </summary>
        private const string XMLREALFORMATID = "10";

        /// <summary>
        /// Type for Real numeric format style
        /// </summary>
        private const string XMLREALFORMATTYPE = "Real";

        /// <summary>
        /// Provides validation of the FormatStyle ID, Name attribute from predefined formatstyle xml 
        /// </summary>
        /// <param name="formatStyleData">FormatStyle data which need to validate</param>
        /// <param name="defaultFormatStyles">Default FormatStyle Xml data</param>
        public static bool ValidateXmlDataWithPredefinedStyles(string formatStyleData, string defaultFormatStyles)
        {
            // Id number of first custom format style
            int customId = 110;
            // Returns true only when both documents hold exactly the same set of IDs, every
            // non-custom ID keeps its predefined name, and every custom ID has a valid name.
            bool invalidNameEntry = false;

            // Either call yields null for malformed XML, a non-FS child, a duplicate name, a
            // non-Real FormatType on ID 10, or no FS node with both ID and Name.
            SortedDictionary<string, string> predefinedFormatstyles = GetFormatStyleIDandNames(defaultFormatStyles);
            SortedDictionary<string, string> formatStyles = GetFormatStyleIDandNames(formatStyleData);

            // A null predefined set also ends in false, through the else branch.
            if (formatStyles == null)
            {
                return false;
            }

            List<string> customIds = new List<string>();
            if (predefinedFormatstyles != null && formatStyles != null)
            {
                // Get all custom ids. e.g. : 110 - 350
                while (customId <= 350)
                {
                    // Custom IDs are 110, 120, … 350, which is (350 - 110) / 10 + 1 = 25 values.
                    // Invariant culture keeps them as plain digits so they match the attribute
                    // text.
                    customIds.Add(customId.ToString(CultureInfo.InvariantCulture));
                    customId = customId + 10;
                }

                // IDs match as exact strings, so "010" and "10" count as different IDs.
                IEnumerable<string> commonFormatStyles = predefinedFormatstyles.Keys.Intersect(
                                                                                               formatStyles.Keys);
                List<string> missingFormatStyleIds = predefinedFormatstyles.Keys.Except(commonFormatStyles).ToList();
                List<string> addedFormatStyleIds = formatStyles.Keys.Except(commonFormatStyles).ToList();

                List<string> commonIds = commonFormatStyles.ToList<string>();

                string warningMessage = string.Empty;

                // Warning: An ID that is not predefined is not allowed.
                foreach (string id in addedFormatStyleIds)
                {
                    // Every extra and every missing ID is logged before returning, so the log
                    // lists all differences rather than only the first. Extra IDs log as warnings,
                    // missing ones as info.
                    warningMessage = string.Format(
                                                   System.Globalization.CultureInfo.CurrentCulture,
                                                   aaGraphicLibraryResource.GetString("FormatStyle.InvalidID"),
                                                   id);

                    Logger.LogWarning(string.Format(CultureInfo.CurrentCulture, warningMessage));
                }

                // Warning: If a predefined ID is MISSING from custom list, send a notification.
                foreach (string id in missingFormatStyleIds)
                {
                    warningMessage = string.Format(
                                                   System.Globalization.CultureInfo.CurrentCulture,
                                                   aaGraphicLibraryResource.GetString("FormatStyle.MissingDefaultID"),
                                                   id);

                    Logger.LogInfo(string.Format(CultureInfo.CurrentCulture, warningMessage));
                }

                // Error: Make sure all default IDs were found and no other IDs were added.
                if (missingFormatStyleIds.Count > 0 || addedFormatStyleIds.Count > 0)
                {
                    // Any difference in the ID set fails validation, whatever the names are.
                    return false;
                }

                // Warning : Check to see if the format style with a common ID has the same name.  
                // Custom IDs may have their own names, which must be valid names.
                if (commonIds != null)
                {
                    // Warning: If the ID is not a custom one and the name does not match the default, give a warning and return error
                    foreach (string id in commonIds)
                    {
                        // defaultName holds the name from formatStyleData; obtainedName below
                        // holds the predefined one.
                        string defaultName = formatStyles[id];

                        if (!customIds.Contains(id))
                        {
                            string obtainedName = predefinedFormatstyles[id];
                            // The comparison is case-sensitive, so a name that differs from the
                            // predefined one only in case still fails.
                            if (string.Compare(defaultName, obtainedName, false, CultureInfo.CurrentCulture) != 0)
                            {
                                warningMessage = string.Format(
                                                               System.Globalization.CultureInfo.CurrentCulture,
                                                               aaGraphicLibraryResource.GetString("FormatStyle.InvalidDefaultName"),
                                                               id,
                                                               obtainedName,
                                                               defaultName);

                                Logger.LogWarning(string.Format(CultureInfo.CurrentCulture, warningMessage));

                                // The loop does not stop at the first bad name, so every mismatch
                                // gets logged before false is returned.
                                if (!invalidNameEntry)
                                {
                                    invalidNameEntry = true;
                                }
                            }
                        }
                        else
                        {
                            // Check if the name is a valid name and contains no special characters
                            string name = defaultName.Trim();

                            // Custom names are trimmed first, so surrounding spaces are accepted,
                            // and a name of only spaces fails as blank. ValidateName logs its own
                            // warning.
                            if (!string.IsNullOrEmpty(ValidateName(name)))
                            {
                                if (!invalidNameEntry)
                                {
                                    invalidNameEntry = true;
                                }
                            }
                        }
                    }
                }

                if (invalidNameEntry)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads a format style Xml document and returns the ID and Name from each format style (if successful).
        /// </summary>
        /// <param name="formatStyles">The format style to validate.</param>
        /// <returns>A Dictionary object containing each ID and Name if successfully read.  Null otherwise</returns>
        private static SortedDictionary<string, string> GetFormatStyleIDandNames(string formatStyles)
        {
            SortedDictionary<string, string> idNameCollection = new SortedDictionary<string, string>();

            // With no resolver, LoadXml does not fetch external DTDs or entities.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(formatStyles);

                // Only direct children of the root element are read. Any child that is not FS, an
                // XML comment included, rejects the whole document.
                XmlNode mySNNode = doc.DocumentElement;

                // each child node is supposed to be a valid FS node
                foreach (XmlNode node in mySNNode.ChildNodes)
                {
                    // The node name match ignores case, so "fs" is accepted.
                    if (!node.Name.Equals(XMLNODE, StringComparison.OrdinalIgnoreCase))
                    {
                        // any other node makes the whole document invalid.
                        return null;
                    }

                    XmlAttribute id = node.Attributes[XMLIDENTITY];
                    XmlAttribute name = node.Attributes[XMLNAME];
                    // An FS node that lacks ID or Name is skipped without rejecting the document.
                    if (id != null && name != null)
                    {
                        // For id = 10 which is the real display type we need to ensure the format type is Real
                        if (id.Value.Equals(XMLREALFORMATID, StringComparison.OrdinalIgnoreCase))
                        {
                            XmlAttribute formatType = node.Attributes[XMLFORMATTYPE];
                            // For ID 10 a missing FormatType is accepted; only a present value
                            // other than Real rejects the document.
                            if (formatType != null)
                            {
                                if (!formatType.Value.Equals(XMLREALFORMATTYPE, StringComparison.OrdinalIgnoreCase))
                                {
                                    string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, aaGraphicLibraryResource.GetString("FormatStyle.InvalidRealFormat"), id.Value);
                                    Logger.LogWarning(string.Format(CultureInfo.CurrentCulture, message));
                                    return null;
                                }
                            }
                        }

                        // Check for duplicating FormatStyle Name
                        if (idNameCollection.Count > 0)
                        {
                            // Names must be unique ignoring case, so "Temp" and "temp" collide.
                            // Each node scans all earlier names.
                            foreach (KeyValuePair<string, string> nameCollection in idNameCollection)
                            {
                                if (string.Compare(nameCollection.Value, name.Value, true) == 0)
                                {
                                    string warningMessage = string.Format(
                                                                          aaGraphicLibraryResource.GetString("INVALID_NAME_MUSTBE_UNIQUE"), 
                                                                          name.Value);
                                    Logger.LogWarning(string.Format(CultureInfo.CurrentCulture, warningMessage));

                                    return null;
                                }
                            }

                            // A repeated ID rejects the whole document.
                            if (idNameCollection.ContainsKey(id.Value))
                            {
                                return null;
                            }

                            idNameCollection.Add(id.Value, name.Value);
                        }
                        else
                        {
                            idNameCollection.Add(id.Value, name.Value);
                        }
                    }
                }
            }
            catch (XmlException xe)
            {
                Logger.LogWarning(
                                  string.Format(
                                                System.Globalization.CultureInfo.CurrentCulture,
                                                aaGraphicLibraryResource.GetString("FormatStyle.XmlFailure"),
                                                xe.LineNumber,
                                                xe.Message));

                return null;
            }

            // A document with no usable FS node gives null, so it fails validation the same way a
            // broken one does.
            if (idNameCollection.Count > 0)
            {
                return idNameCollection;
            }

            return null;
        }

        /// <summary>
        /// Validates an object name.
        /// </summary>
        /// <param name="name">The name to validate.</param>
        /// <returns>Error message if invalid, empty string otherwise.</returns>
        public static string ValidateName(string name)
        {
            // Rules run in order and stop at the first failure: empty, longer than 32 characters,
            // a character other than a letter, digit, '_', '$' or '#', then no letter at all. For
            // example "Temp 1" fails on the space and "12_#" fails for lacking a letter.
            string errorMessage = string.Empty;
            // A null name returns an empty string, the same result a valid name gives.
            if (name != null)
            {
                if (name.Length == 0)
                {
                    errorMessage = string.Format(
                                                 System.Globalization.CultureInfo.CurrentCulture,
                                                 aaGraphicLibraryResource.GetString("InvalidGraphicElementNameBlank"),
                                                 name);
                    Logger.LogWarning(errorMessage);
                    return errorMessage;
                }
                else if (name.Length > 32)
                {
                    errorMessage = string.Format(
                                                 System.Globalization.CultureInfo.CurrentCulture,
                                                 aaGraphicLibraryResource.GetString("INVALID_NAME_TOOLONG"),
                                                 name);
                    Logger.LogWarning(errorMessage);
                    return errorMessage;
                }
                bool existAtLeastOneLetter = false;
                for (int i = 0; i < name.Length; ++i)
                {
                    // char.IsLetter accepts any Unicode letter, not only Latin ones.
                    if (!existAtLeastOneLetter && char.IsLetter(name, i))
                    {
                        existAtLeastOneLetter = true;
                    }
                    
                    if (!char.IsLetterOrDigit(name, i) &&
                        (name[i] != '_') &&
                        (name[i] != '$') &&
                        (name[i] != '#'))
                    {
                        errorMessage = string.Format(
                                                     System.Globalization.CultureInfo.CurrentCulture,
                                                     aaGraphicLibraryResource.GetString("InvalidGraphicElementNameNotAlphanumeric"),
                                                     name);
                        Logger.LogWarning(errorMessage);
                        return errorMessage;
                    }
                }

                if (!existAtLeastOneLetter)
                {
                    errorMessage = string.Format(
                                                 System.Globalization.CultureInfo.CurrentCulture,
                                                 aaGraphicLibraryResource.GetString("InvalidGraphicElementNameMustContainOneLetter"),
                                                 name);

                    Logger.LogWarning(errorMessage);
                    return errorMessage;
                }
            }

            return errorMessage;
        }
    }
}
