namespace ElleLix.Visualization.SWDefinitionMgr
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using ElleLix.Diagnostics;

    /// <summary>
    /// This capsule interface will expose the Symbol Wizard data model.
    /// </summary>
    public class WizardDefinitionManager : IDisposable
    {
        /// <summary>
        /// The version of the symbol wizard definition format written by Save.
        /// </summary>
        public const short Version = 3;

        /// <summary>
        /// Field that holds the configuration mapping table. This will hold the configuration index mapping to
        /// string as well as other properties.
        /// </summary>
        private SWConfigMappingTable configMappingTable;

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardDefinitionManager"/> class.
        /// </summary>
        public WizardDefinitionManager()
        {
            // This one table is handed to every layer and option that Load creates, so all of
            // their name and index conversions share it.
            this.configMappingTable = new SWConfigMappingTable();
            this.WizardOptions = new List<OptionBase>();
            this.WizardLayers = new List<WizardLayer>();
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="WizardDefinitionManager"/> class.
        /// </summary>
        ~WizardDefinitionManager()
        {
            this.Dispose(false);
            Logger.LogDispose(this.GetType().ToString());
        }

        /// <summary>
        /// Gets the wizard options.
        /// </summary>
        /// <value>The wizard options.</value>
        public IList<OptionBase> WizardOptions { get; internal set; }

        /// <summary>
        /// Gets or sets the symbol layers.
        /// </summary>
        /// <value>The symbol layers.</value>
        public IList<WizardLayer> WizardLayers { get; set; }

        /// <summary>
        /// Gets or sets the symbol wizard version.
        /// </summary>
        /// <value>The symbol wizard version.</value>
        public uint SymbolWizardVersion { get; set; }

        /// <summary>
        /// Gets or sets the unique id of symbol wizard definition.
        /// </summary>
        /// <value>The unique id of SW definition.</value>
        public Guid GUID { get; set; }

        /// <summary>
        /// Gets the configuration mapping table.
        /// </summary>
        /// <value>The configuration mapping table.</value>
        public ISWConfigMappingTable ConfigMappingTable
        {
            get
            {
                return this.configMappingTable;
            }
        }

        /// <summary>
        /// Prepares the in visible elements hash set.
        /// </summary>
        /// <returns>Returns the HashSet of invisible graphic elements indexes</returns>
        internal HashSet<uint> PrepareInVisibleElementsHashSet()
        {
            // An element counts as hidden only if no visible layer contains it. Example: index 5
            // in hidden layer A and visible layer B is not returned; index 6 found only in hidden
            // layers is. Indexes in no layer are never returned.
            HashSet<uint> visibleElementsHashset = new HashSet<uint>();
            HashSet<uint> invisibleElementsHashset = new HashSet<uint>();

            foreach (var layer in this.WizardLayers)
            {
                if (layer.IsVisible)
                {
                    visibleElementsHashset.UnionWith(layer.GraphicElementIndexes);
                }
                else
                {
                    invisibleElementsHashset.UnionWith(layer.GraphicElementIndexes);
                }
            }

            invisibleElementsHashset.ExceptWith(visibleElementsHashset);
            return invisibleElementsHashset;
        }

        /// <summary>
        /// Prepares the in visible Named script hash set.
        /// </summary>
        /// <returns>Returns the HashSet of invisible names</returns>
        internal HashSet<string> PrepareInVisibleNamedScriptHashSet()
        {
            // Same rule as for graphic elements. The default string comparer is used, so names
            // differing only in case are treated as different names.
            var visibleElementsHashset = new HashSet<string>();
            var invisibleElementsHashset = new HashSet<string>();

            foreach (var layer in this.WizardLayers)
            {
                if (layer.IsVisible)
                {
                    visibleElementsHashset.UnionWith(layer.NamedScripts);
                }
                else
                {
                    invisibleElementsHashset.UnionWith(layer.NamedScripts);
                }
            }

            invisibleElementsHashset.ExceptWith(visibleElementsHashset);
            return invisibleElementsHashset;
        }

        /// <summary>
        /// Prepares the in visible custom property hash set.
        /// </summary>
        /// <returns>Returns the HashSet of invisible custom properties</returns>
        internal HashSet<string> PrepareInVisibleCustomPropertyHashSet()
        {
            // Same rule as for graphic elements, with case-sensitive name comparison.
            var visibleElementsHashset = new HashSet<string>();
            var invisibleElementsHashset = new HashSet<string>();

            foreach (var layer in this.WizardLayers)
            {
                if (layer.IsVisible)
                {
                    visibleElementsHashset.UnionWith(layer.CustomProperties);
                }
                else
                {
                    invisibleElementsHashset.UnionWith(layer.CustomProperties);
                }
            }

            invisibleElementsHashset.ExceptWith(visibleElementsHashset);
            return invisibleElementsHashset;
        }

        /// <summary>
        /// Applies the overrides and returns true if there are updated values. If there are no overrides specified, the
        /// options are refreshed from their current values and true is returned.
        /// </summary>
        /// <param name="overriddenValues">The overridden values.</param>
        /// <returns>True if it is updated, otherwise false.</returns>
        public bool ApplyOverrides(IReadOnlyDictionary<string, string> overriddenValues)
        {
            bool isUpdated = false;

            // There is no override specified, effective result is no-update. At the same time, we need to update the options model based 
            // on its default values.
            if (overriddenValues == null || !overriddenValues.Any())
            {
                // With no overrides, options and layers are re-evaluated from the options' own
                // values.
                RefreshData(this.WizardOptions, this.WizardLayers);
                return true; // no-update on symbol wizard model nonetheless isUpdated is true since we processed all options.
            }

            // Clone the current set of options. We will make any updated values in this cloned set
            // of options and then refresh the data vs our reference data.
            IList<OptionBase> workingOptions = new List<OptionBase>();
            // Overrides go to clones, so WizardOptions keep their stored values. The layers are
            // not cloned, so their visibility is re-evaluated against the overridden values.
            foreach (var option in this.WizardOptions)
            {
                workingOptions.Add((OptionBase)option.Clone());
            }

            // For each available option...
            foreach (OptionBase opt in workingOptions)
            {
                try
                {
                    // First check for null or empty name - especially as many document languages allow 
                    // you to omit unknown attributes and we have to keep the code safe for such data.
                    var attributeName = opt.Name;
                    if (string.IsNullOrEmpty(attributeName))
                    {
                        continue;
                    }

                    string updatedValue;
                    // Names are matched with the comparer of the caller's dictionary.
                    if (overriddenValues.TryGetValue(attributeName, out updatedValue))
                    {
                        // If the attribute name matches one in our value override list...
                        //  any value that has an override means that the document info was updated as we have
                        //  overriden one of the values that was present nonetheless indicating what the overriden
                        //  value is.
                        isUpdated = true;
                        // isUpdated is set before UpdateValue, so a value rejected with
                        // ApplicationException still counts as an update and still triggers the
                        // refresh.
                        opt.UpdateValue(updatedValue);
                    }
                }
                catch (ApplicationException ex)
                {
                    // Only ApplicationException is caught; any other exception escapes and stops
                    // the remaining overrides.
                    Logger.LogTrace(() => ex.Message, null);
                }
            }

            // If no option name matched, nothing is re-evaluated, false is returned and layers
            // keep their previous visibility.
            if (isUpdated)
            {
                RefreshData(workingOptions, this.WizardLayers);
            }

            return isUpdated;
        }

        /// <summary>
        /// Call this to get the set of invisible Graphic elements...  This will be used in the graphics model pruning.
        /// </summary>
        /// <returns>HashSet of graphic invisible elements</returns>
        public HashSet<uint> GetInvisibleGraphicElementIndexes()
        {
            return this.PrepareInVisibleElementsHashSet();
        }

        /// <summary>
        /// Returns the list of invisible custom properties so that the custom properties can be pruned.
        /// </summary>
        /// <returns>HashSet contains the list of custom properties</returns>
        public HashSet<string> GetInvisibleCustomPropertyNames()
        {
            return this.PrepareInVisibleCustomPropertyHashSet();
        }

        /// <summary>
        /// Returns a list of script names so that the invisible items can be removed by the caller.
        /// </summary>
        /// <returns>HashSet contains the list of invisible script names.
        /// </returns>
        public HashSet<string> GetInvisibleNamedScripts()
        {
            return this.PrepareInVisibleNamedScriptHashSet();
        }

        /// <summary>
        /// Loads the specified binary reader.
        /// </summary>
        /// <param name="binaryReader">The binary reader.</param>
        public void Load(BinaryReader binaryReader)
        {
            // Stream layout: version (Int16); mapping table (version 3 and later); layer count and
            // layers; option count, then for each option a node-type byte and its data;
            // SymbolWizardVersion (UInt32) and a length-prefixed GUID (version 2 and later). Save
            // always writes the version 3 layout.
            short version = binaryReader.ReadInt16();
            if (version >= 3)
            {
                LoadLatestVersion(binaryReader, version);
            }
            else
            {
                LoadVersion2(binaryReader, version);
            }
        }

        /// <summary>
        /// Loads the latest version.
        /// </summary>
        /// <param name="binaryReader">The binary reader.</param>
        /// <param name="version">version of symbol wizard definition.</param>
        private void LoadLatestVersion(BinaryReader binaryReader, short version)
        {
            // The table must be read first. From version 3 on, layer and option expressions are
            // stored as index strings and are turned back into names through this table while they
            // load.
            this.configMappingTable.Load(binaryReader);
            LoadVersion2(binaryReader, version); 
        }
            
        /// <summary>
        /// Loads the version2.
        /// </summary>
        /// <param name="binaryReader">The binary reader.</param>
        /// <param name="version">version of the symbol file</param>
        private void LoadVersion2(BinaryReader binaryReader, short version)
        {
            if (version >= 2)
            {
                // Layers and options precede SymbolWizardVersion and the GUID in the stream, so
                // they must be read first.
                LoadVersion1(binaryReader, version);
                this.SymbolWizardVersion = binaryReader.ReadUInt32();
                int guidByteLength = binaryReader.ReadInt32();
                // Guid(byte[]) needs exactly 16 bytes and throws otherwise; Save always writes 16.
                this.GUID = new Guid(binaryReader.ReadBytes(guidByteLength));
            }
            else
            {
                LoadVersion1(binaryReader, version);
            }
        }

        /// <summary>
        /// Loads the version1.
        /// </summary>
        /// <param name="binaryReader">The binary reader.</param>
        /// <param name="version">The version of document</param>
        private void LoadVersion1(BinaryReader binaryReader, int version)
        {
            // Loaded layers and options are appended to whatever the lists already hold.
            int layersCount = binaryReader.ReadInt32();
            for (int i = 0; i < layersCount; i++)
            {                
                WizardLayer wizardLayer = new WizardLayer(this.configMappingTable);
                wizardLayer.Load(binaryReader, version);
                this.WizardLayers.Add(wizardLayer);
            }

            int optionsCount = binaryReader.ReadInt32();
            for (int i = 0; i < optionsCount; i++)
            {
                byte nodeType = binaryReader.ReadByte();
                // For an undefined byte, Enum.GetName returns null and Enum.Parse throws, so an
                // unknown node type aborts the load.
                NodeType type = (NodeType)Enum.Parse(typeof(NodeType), Enum.GetName(typeof(NodeType), nodeType));
                // Only option and ChoiceGroup nodes are created; any other type gives null.
                OptionBase wizardOption = this.CreateWizardOption(type);
                wizardOption.Load(binaryReader, version);
                this.WizardOptions.Add(wizardOption);
            }
        }

        /// <summary>
        /// Saves the specified binary writer.
        /// </summary>
        /// <param name="binaryWriter">The binary writer.</param>
        public void Save(BinaryWriter binaryWriter)
        {
            // Fields are written in exactly the order LoadLatestVersion reads them; changing
            // either side alone makes saved data unreadable.
            binaryWriter.Write(Version);
            this.configMappingTable.Save(binaryWriter);

            binaryWriter.Write(this.WizardLayers.Count);
            foreach (WizardLayer layer in this.WizardLayers)
            {
                layer.Save(binaryWriter);
            }

            binaryWriter.Write(this.WizardOptions.Count);
            foreach (OptionBase option in this.WizardOptions)
            {
                // The byte tag lets Load choose the concrete option class before reading its data.
                binaryWriter.Write((byte)option.NodeType);
                option.Save(binaryWriter);
            }

            binaryWriter.Write(this.SymbolWizardVersion);
            byte[] guidBytes = this.GUID.ToByteArray();
            binaryWriter.Write(guidBytes.Length);
            binaryWriter.Write(guidBytes);
        }

        /// <summary>
        /// Refreshes the data.
        /// </summary>
        /// <param name="wizardOptions">The wizard options.</param>
        /// <param name="wizardLayerList">The wizard layer list</param>
        internal static void RefreshData(IEnumerable<OptionBase> wizardOptions, IEnumerable<WizardLayer> wizardLayerList = null)
        {
            if (wizardOptions == null)
            {
                return;
            }

            // References are "Option" or "Group.Choice", and only the first two dotted parts are
            // used. Option names match ignoring case. An unknown option name returns null, which
            // makes the whole expression null.
            ReferenceResolver referenceResolver = heirarchicalName =>
                {
                    string[] literals = heirarchicalName.Split('.');
                    OptionBase option = wizardOptions.FirstOrDefault(c => string.Equals(c.Name, literals[0], StringComparison.InvariantCultureIgnoreCase));
                    if (option == null)
                    {
                        return null;
                    }

                    // based on the option, we evaluate if that is visible. If it is visible, then we 
                    // check the value for same.
                    if (literals.Length > 1)
                    {
                        var choiceGroup = option as ChoiceGroup;
                        // A choice reference is true only when the group is visible, its current
                        // choice is the named one and that choice is itself visible. Every other
                        // case falls through to false, not null.
                        if (choiceGroup.IsVisible && choiceGroup.CurrentChoice.Equals(literals[1], StringComparison.OrdinalIgnoreCase) && choiceGroup.Choices != null)
                        {
                            var choice = choiceGroup.Choices.FirstOrDefault(s => string.Equals(s.Name, choiceGroup.CurrentChoice, StringComparison.InvariantCultureIgnoreCase));
                            if (choice != null && choice.IsVisible)
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        // A plain reference is true only when the option is visible and its Value
                        // is true.
                        return option.IsVisible && (option as Option).Value;
                    }

                    // if it is not visible, let's assume as false so that is does not get into operator evaluation.
                    return false;
                };

            // Options are evaluated in list order, before any layer; the resolver reads each
            // option's IsVisible, so this order decides which state later rules see.
            foreach (var option in wizardOptions)
            {
                option.Evaluate(referenceResolver);
            }

            if (wizardLayerList == null)
            {
                return;
            }

            foreach (var wizardLayer in wizardLayerList)
            {
                wizardLayer.Evaluate(referenceResolver);
            }
        }

        /// <summary>
        /// Creates the wizard option.
        /// </summary>
        /// <param name="nodeType">Type of the node.</param>
        /// <returns>Return the created Option based on the node type</returns>
        private OptionBase CreateWizardOption(NodeType nodeType)
        {
            OptionBase option = null;

            switch (nodeType)
            {
                case NodeType.Option:
                    option = new Option(this.configMappingTable);
                    break;

                case NodeType.ChoiceGroup:
                    option = new ChoiceGroup(this.configMappingTable);
                    break;
            }

            return option;
        }

        /// <summary>
        /// Releases the unmanaged resources used by this object. Disposes the managed objects.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by this object and optionally disposes the managed objects.
        /// </summary>
        /// <param name="disposing">
        /// true to dispose managed resources; otherwise, false.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.configMappingTable?.Dispose();
                this.configMappingTable = null;

                this.WizardLayers?.Clear();
                this.WizardLayers = null;

                this.WizardOptions?.Clear();
                this.WizardOptions = null;
            }
        }
    }
}
