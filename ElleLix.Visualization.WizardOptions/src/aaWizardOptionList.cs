/*
 * Holds a symbol's wizard options in a list and in a case-insensitive map keyed by hierarchical
 * name, and reads and writes them in a binary layout and an XML layout. Each option added through
 * Add receives the shared expression list given to the constructor, and removing an option with an
 * expression clears its notifications. The class also acts as the expression compiler's token
 * validator: when compiling with an InternalNameConverter, ConvertToken turns each option or
 * choice name into a C# condition over internal names. Change events are raised only when callers
 * invoke the On methods.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.WizardOptions
{
    /// <summary>
    /// Summary description for aaWizardOptionList.
    /// </summary>
    public class aaWizardOptionList : List<aaWizardOption>, IDisposable, ITokenValidator
    {
        #region // Data Members
        /// <summary>
        /// Keyed by HierarchicalName using OrdinalIgnoreCase, so names that differ only in letter
        /// case share one entry. Dispose sets it to null, and the WizardOptionMap getter rebuilds
        /// it empty.
        /// </summary>
        Dictionary<string, aaWizardOption> wizardOptionMap;
        /// <summary>
        /// The shared expression list that Add hands to every option and that the loaders attach
        /// before each option reads itself.
        /// </summary>
        aaWizardExpressionList wizardExpressionManager = null;
        /// <summary>
        /// Written after the options by Save and read back in the 208 binary layout. The 207 layout
        /// carries no value for it, so it keeps whatever it held before.
        /// </summary>
        int lastId;
        /// <summary>
        /// Used only to prefix the warning logged when an option fails to load from XML.
        /// </summary>
        string symbolName;

        /// <summary>
        /// XML element names. The three node names equal the NodeType member names, which lets the
        /// XML loader turn an element name straight back into a NodeType with Enum.TryParse.
        /// </summary>
        private const string XMLWizardOptions = "WizardOptions";
        private const string XMLWizardOptionChoiceGroup = "ChoiceGroup";
        private const string XMLWizardOptionChoice = "Choice";
        private const string XMLWizardOptionOption = "Option";
        #endregion // Data Members

        #region // Constructors
        ~aaWizardOptionList()
        {
            Dispose(false);
        }

        public aaWizardOptionList(aaWizardExpressionList wizardExpresManager)
            : base()
        {
            wizardExpressionManager = wizardExpresManager;
            wizardOptionMap = new Dictionary<string, aaWizardOption>(StringComparer.OrdinalIgnoreCase);
        }
        #endregion // Constructors

        #region // Events
        public event EventHandler WizardOptionChange;
        public event EventHandler OptionChange;
        public event EventHandler OptionReferences;
        #endregion // Events

        #region // Properties
        /// <summary>
        /// Returns this instance itself, not a copy. Calls made through the List type reach the
        /// base methods, which skip the map and the expression-list wiring that Add and Remove do.
        /// </summary>
        public List<aaWizardOption> WizardOptions
        {
            get
            {
                return this;
            }
        }
        /// <summary>
        /// Recreates the map empty, with the same comparer, after Dispose has nulled it. AddToMap
        /// and RemoveFromMap check the field directly, so they skip the map until this getter has
        /// run.
        /// </summary>
        public Dictionary<string, aaWizardOption> WizardOptionMap
        {
            get
            {
                if (wizardOptionMap == null)
                {
                    wizardOptionMap = new Dictionary<string, aaWizardOption>(StringComparer.OrdinalIgnoreCase);
                }
                return wizardOptionMap;
            }
        }
        public int LastId
        {
            get
            {
                return lastId;
            }
            set
            {
                lastId = value;
            }
        }
        public string SymbolName
        {
            get { return symbolName; }
            set { symbolName = value; }
        }
        #endregion // Properties

        #region // Methods
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each non-null option is disposed while it sits at index 0, and null slots are
                // removed directly. The loop moves on only if disposing an option takes it out of
                // this list.
                while (Count > 0)
                {
                    aaWizardOption option = this[0];
                    if (option != null)
                    {
                        option.Dispose();
                    }
                    else
                    {
                        RemoveAt(0);
                    }
                }

                // The map is emptied only after the list has been drained.
                if (wizardOptionMap != null)
                {
                    wizardOptionMap.Clear();
                    wizardOptionMap = null;
                }
            }
        }

        #region // Wizard Option List Manager Functions

        /// <summary>
        /// The option is added to the list even when the map already holds its hierarchical name;
        /// in that case the map keeps pointing at the earlier option. Null is ignored.
        /// </summary>
        public new void Add(aaWizardOption option)
        {
            if (option != null)
            {
                option.WizardExpressionManager = wizardExpressionManager;
                AddToMap(option);
                base.Add(option);
            }
        }
        public new void Remove(aaWizardOption option)
        {
            if (option != null)
            {
                RemoveFromMap(option);
                // Options whose WizardOptionExpressionId is -1 skip ClearNotificationList. The map
                // entry is dropped first in either case.
                if (option.WizardOptionExpressionId != -1)
                {
                    aaWizardOption.ClearNotificationList(option.WizardExpressionString, option.WizardOptionExpressionId, option.WizardExpressionManager, this, option);
                }
                base.Remove(option);
            }
        }

        /// <summary>
        /// Returns false for null, after Dispose, or when the name is already present under any
        /// letter case.
        /// </summary>
        private bool AddToMap(aaWizardOption wizardOption)
        {
            bool retVal = false;

            if ((wizardOption != null) &&
                (wizardOptionMap != null) &&
                (!wizardOptionMap.ContainsKey(wizardOption.HierarchicalName)))
            {
                wizardOptionMap.Add(wizardOption.HierarchicalName, wizardOption);
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// The key is the option's HierarchicalName at the moment of the call, so it must match the
        /// name the option had when it was added, or the old entry stays behind.
        /// </summary>
        private bool RemoveFromMap(aaWizardOption wizardOption)
        {
            bool retVal = false;

            if ((wizardOption != null) &&
                (wizardOptionMap != null) &&
                (wizardOptionMap.ContainsKey(wizardOption.HierarchicalName)))
            {

                wizardOptionMap.Remove(wizardOption.HierarchicalName);
                retVal = true;
            }
            return retVal;
        }
        #endregion // Wizard Option List Manager Functions

        #region // Search/Fetch functions
        /// <summary>
        /// A linear search on Name rather than HierarchicalName, using current-culture
        /// case-insensitive comparison. The first match wins, null entries are skipped, and null is
        /// returned when nothing matches.
        /// </summary>
        public aaWizardOption GetWizardOption(string wizardOptionName)
        {
            foreach (aaWizardOption option in this)
            {
                if (option != null && String.Compare(option.Name, wizardOptionName, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return option;
            }

            return null;
        }
        #endregion

        #region // Utility functions
        /// <summary>
        /// Blank input, or a blank compile result, becomes "true". Otherwise the compiler maps AND,
        /// OR and NOT to &amp;, | and !, hands every other name to ConvertToken, and puts a space
        /// after every token, including runs of whitespace. For example, "A AND B", where A is an
        /// Option with internal name O1 and B is unknown, gives (_O1 &amp;&amp; GetRule("O1"))
        /// &amp; true, with extra spaces between the parts.
        /// </summary>
        internal string GetCompiledExpressionString(string expressionString, InternalNameConverter nameConverter)
        {
            if (string.IsNullOrWhiteSpace(expressionString))
                return "true";

            // Passing this list makes ValidateToken and ConvertToken the compiler's token
            // handlers.
            aaWizardExpressionCompiler expressionCompiler = new aaWizardExpressionCompiler(this);

            expressionString = expressionCompiler.GetCompiledString(expressionString, nameConverter);
            if (string.IsNullOrWhiteSpace(expressionString))
                return "true";

            return expressionString;
        }
        #endregion // Utility functions

        #region // Load/Save
        public virtual void Load(BinaryReader reader, int version)
        {
            // Version 208 and later read the layout that Save writes; any older version is read as
            // the 207 layout.
            if (version >= 208)
                LoadLatestVersion(reader, version);
            else
                LoadVersion207(reader, version);
        }

        /// <summary>
        /// The layout is the option count, each option, then lastId. The expression list is
        /// attached before option.Load and attached again by Add.
        /// </summary>
        private void LoadLatestVersion(BinaryReader reader, int version)
        {
            int itemCount = reader.ReadInt32();
            for (int i = 0; i < itemCount; i++)
            {
                aaWizardOption option = new aaWizardOption(this);
                option.WizardExpressionManager = wizardExpressionManager;
                option.Load(reader, version);
                Add(option);
            }
            lastId = reader.ReadInt32();
        }
        /// <summary>
        /// The 207 layout has no trailing lastId. Here options get WizardOptionManager set before
        /// loading, and the expression list is attached only afterwards, by Add.
        /// </summary>
        private void LoadVersion207(BinaryReader reader, int version)
        {
            int itemCount = reader.ReadInt32();
            for (int i = 0; i < itemCount; i++)
            {
                aaWizardOption option = new aaWizardOption(this);
                option.WizardOptionManager = this;
                option.Load(reader, version);
                Add(option);
            }
        }
        /// <summary>
        /// Always writes the 208 layout, whatever version was loaded, so data read as 207 is
        /// written as 208 on the next save. A null writer writes nothing.
        /// </summary>
        public virtual void Save(BinaryWriter writer)
        {
            if (writer != null)
            {
                writer.Write(Count);
                for (int i = 0; i < Count; i++)
                {
                    aaWizardOption option = this[i];
                    option.Save(writer);
                }
                writer.Write(lastId);
            }
        }

        /// <summary>
        /// Forwards the rename to each non-null option in list order.
        /// </summary>
        public void RenameOptionsWithRuleKeyWords()
        {
            for (int i = 0; i < Count; ++i)
            {
                aaWizardOption option = this[i];
                if (option != null)
                    option.RenameOptionsWithRuleKeyWords();
            }
        }
        #endregion // Load/Save

        #region // ISerailize Load/Save
        public void Load(XmlNode node, uint graphicVersion)
        {
            // XML is read only when the graphic version is 1 or higher; version 0 leaves the list
            // untouched.
            if (graphicVersion >= 1u)
                LoadLatestVersion(node, graphicVersion);
        }

        private void LoadLatestVersion(XmlNode node, uint graphicVersion)
        {
            // Looks for a direct WizardOptions child, as Save creates it. If none exists, nothing
            // is loaded and no rules are applied.
            XmlNode optionsNode = node.SelectSingleNode(XMLWizardOptions);
            if (optionsNode != null)
            {
                foreach (XmlElement element in optionsNode.ChildNodes)
                {
                    if (element != null)
                    {
                        NodeType optionType;
                        // Element names that do not match a NodeType member name are skipped; the
                        // match is case-sensitive.
                        if (Enum.TryParse(element.Name, out optionType))
                        {
                            aaWizardOption option = new aaWizardOption(this);
                            option.WizardOptionManager = this;
                            option.WizardExpressionManager = wizardExpressionManager;
                            option.Type = optionType;
                            // A failing option is logged with the symbol name, disposed and left
                            // out, and loading continues with the next element.
                            try
                            {
                                option.Load(element, graphicVersion);
                            }
                            catch (Exception exception)
                            {
                                Logger.LogWarning(String.Format(CultureInfo.CurrentCulture,
                                                                "[{0}] {1}",
                                                                SymbolName,
                                                                exception.Message));
                                option.Dispose();
                                continue;
                            }
                            Add(option);
                        }
                    }
                }
                // Rules are applied once, after every option from the element has been added.
                aaWizardOption.ApplyWizardOptionsRule(this);
            }
        }
        public void Save(XmlDocument doc, XmlNode nodeIn)
        {
            // With a null document or a null parent node, nothing is written.
            if (doc == null || nodeIn == null)
                return;

            XmlNode listNode = null;
            int nodeCount = Count;

            // An empty list writes nothing, not even the WizardOptions element; Load reads that
            // the same way as a list with no options.
            if (nodeCount > 0)
            {
                listNode = nodeIn.AppendChild(doc.CreateElement(XMLWizardOptions));
            }

            if (listNode != null)
            {
                for (int index = 0; index < nodeCount; index++)
                {
                    aaWizardOption option = this[index];
                    if (option != null)
                    {
                        // Unknown types fall back to ChoiceGroup. The element name is what Load
                        // later parses back into the option's Type.
                        string nodeStr = XMLWizardOptionChoiceGroup;
                        switch (option.Type)
                        {
                            case NodeType.ChoiceGroup:
                                nodeStr = XMLWizardOptionChoiceGroup;
                                break;
                            case NodeType.Choice:
                                nodeStr = XMLWizardOptionChoice;
                                break;
                            case NodeType.Option:
                                nodeStr = XMLWizardOptionOption;
                                break;
                            default:
                                nodeStr = XMLWizardOptionChoiceGroup;
                                break;
                        }
                        var optionNode = listNode.AppendChild(doc.CreateElement(nodeStr));
                        option.Save(doc, optionNode);
                    }
                }
            }
        }
        #endregion // ISerailize Load/Save

        #region // Event handlers
        public void OnWizardOptionChange()
        {
            if (WizardOptionChange != null)
            {
                // The sender is this list and the event args are empty.
                WizardOptionChange(this, EventArgs.Empty);
            }
        }
        public void OnOptionChange(aaWizardOption wizardOption, EventArgs optionNameArgs)
        {
            if (OptionChange != null)
            {
                // The option, not the list, is the sender, and the caller's args are forwarded
                // unchanged.
                OptionChange(wizardOption, optionNameArgs);
            }
        }
        public void OnOptionReferences(aaWizardOption wizardOption, EventArgs optionNameArgs)
        {
            if (OptionReferences != null)
            {
                OptionReferences(wizardOption, optionNameArgs);
            }
        }

        #endregion //Event handlers

        /// <summary>
        /// Always accepts. In the compiler's pass without a name converter, every name that is not
        /// a reserved word therefore becomes "true" and is recorded in the compiler's option name
        /// list.
        /// </summary>
        public bool ValidateToken(string key)
        {
            return true;
        }

        public string ConvertToken(string key,
                                 InternalNameConverter nameConverter)
        {
            // Names missing from the map, ChoiceGroups and other types, and calls with a null
            // converter all yield "true". The lookup goes through WizardOptionMap, so matching
            // ignores case.
            string convertedToken = "true";

            aaWizardOption wizardOption;
            if (WizardOptionMap.TryGetValue(key, out wizardOption))
            {
                if(nameConverter != null)
                {
                    // A Choice becomes a test of its parent group's variable against an enum
                    // member named after the choice. For example, parent internal name O3 and
                    // choice O7 give (_O3 == EnumO3.O7 && GetRule("O3") && GetRule("O7")). The
                    // GetInternalName calls may create new internal names.
                    if (wizardOption.Type == NodeType.Choice)
                    {
                        //Ex:((_O2 == EnumO2.choice2 && GetRule("O2") && GetRule("choice2")))
                        convertedToken = string.Format(CultureInfo.InvariantCulture, "(_{0} == Enum{0}.{1} && GetRule(\"{0}\") && GetRule(\"{1}\"))",
                            nameConverter.GetInternalName(wizardOption.Parent.HierarchicalName), // Choicegroup
                            nameConverter.GetInternalName(wizardOption.HierarchicalName)); // Choice's HName
                    }
                    else if (wizardOption.Type == NodeType.Option)
                    {
                        //Ex:((_O2 && GetRule("O2")))
                        convertedToken = string.Format(CultureInfo.InvariantCulture, "(_{0} && GetRule(\"{0}\"))",
                            nameConverter.GetInternalName(wizardOption.HierarchicalName)); // Option's HName
                    }
                }
            }
            return convertedToken;
        }
        #endregion // Methods
    }
}
