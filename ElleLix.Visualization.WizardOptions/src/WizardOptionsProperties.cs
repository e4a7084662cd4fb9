/*
 * Builds C# source for a property object from a wizard option list, compiles it into an assembly,
 * and then drives an instance of it through reflection. SetWizardOptionList and SetCustomizedRules
 * supply the input, and GetWizardOptionInstance runs Compile and then LoadWizardInstance. Compile
 * splices generated snippets into a source template at marker comments and keeps the resulting
 * binary in an AssemblyData. LoadWizardInstance creates the generated type, hooks its
 * PropertyChanged event to a caller's action, and caches reflected members used by
 * OverriddenValues and GetCustomRuleValue. Save and Load persist the compiled binary behind an
 * Int32 size, optionally sharing it through a cache keyed by an id.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Text;
using System.Globalization;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;

using ElleLix.Diagnostics;
using ElleLix.Visualization.WizardOptions.Properties;
using Microsoft.CSharp;

namespace ElleLix.Visualization.WizardOptions
{
    public class WizardOptionsProperties : IDisposable
    {
        /// <summary>
        /// A new instance reports empty until Load reads a non-zero block or Compile succeeds.
        /// </summary>
        public WizardOptionsProperties()
        {
            IsEmpty = true;
        }

        /// <summary>
        /// IDisposable implementation
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// dispose of unmanaged resources if true. always dispose of managed resources
        /// </summary>
        /// <param name="isDisposing"></param>
        protected virtual void Dispose(bool isDisposing)
        {
            // Managed cleanup only unhooks the change handler from the generated object and drops
            // that object; nothing else is released here.
            if (isDisposing)
            {
                //dispose of managed resources
                ClearExistingPropertiesObject();
            }

        }

        #region Properties

        /// <summary>
        /// Reads and writes the generated object's OverriddenValues property by reflection. The
        /// getter returns null and the setter does nothing until LoadWizardInstance has created an
        /// instance whose type has that property.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, string> OverriddenValues
        { 
            get
            {
                if (overriddenValueInfo != null && wizardPropertiesObject != null)
                {
                    return (Dictionary<string, string>)overriddenValueInfo.GetValue(wizardPropertiesObject, null);
                }

                return null;
            }
            set
            {
                if (overriddenValueInfo != null && wizardPropertiesObject != null)
                {
                    overriddenValueInfo.SetValue(wizardPropertiesObject, value, null);
                }
            }
        }

        /// <summary>
        /// Created lazily on first use; Compile clears it before generating, so internal names are
        /// registered afresh for each compile.
        /// </summary>
        [Browsable(false)]
        internal InternalNameConverter NameConverter { 
            get
            {
                if(nameConverter == null)
                {
                    nameConverter = new InternalNameConverter();
                }

                return nameConverter;
            } 
        }
        

        [Browsable(false)]
        public bool IsEmpty { get; private set; }

        /// <summary>
        /// Must be called before Load for the cache to be consulted; with a null or empty id,
        /// loaded data is looked up but never added.
        /// </summary>
        public void SetAssemblyDataCache(IAssemblyDataCache dataCache, string dataId)
        {
            assemblyDataCache = dataCache;
            assemblyDataId = dataId;
        }

        #endregion

        #region Public Methods

        //:<summary>
        //:Load option data from a binary reader
        //:</summary>
        public virtual void Load(BinaryReader reader, int version)
        {
            // Versions below 208 read nothing, leaving the stream position and all state
            // unchanged.
            if (version >= 208)
            {
                LoadLatestVersion(reader, version);
            }
        }

        private void LoadLatestVersion(BinaryReader reader, int version)
        {
            // A size of 0 is what Save writes when there is no compiled assembly, so the options
            // are marked empty and nothing more is read.
            int assemblyBlockSize = reader.ReadInt32();
            if (assemblyBlockSize == 0)
            {
                IsEmpty = true;
                return;
            }

            IsEmpty = false;
            assemblyData = null;
            // Looking up by id lets several instances share one AssemblyData instead of each
            // holding its own copy.
            if (assemblyDataCache != null)
            {
                assemblyData = assemblyDataCache.FindAssemblyData(assemblyDataId);
            }

            if (assemblyData == null)
            {
                // The new AssemblyData is given the block size and reads its data from the same
                // reader.
                assemblyData = new AssemblyData(assemblyBlockSize);
                assemblyData.Load(reader, version);

                if (!string.IsNullOrEmpty(assemblyDataId) && assemblyDataCache != null)
                {
                    //caching the assemblyData, so the assemblyData can be shared as a ghost data
                    assemblyDataCache.AddAssemblyData(assemblyDataId, assemblyData);
                }
            }
            else
            {
                // The cached copy already holds this data, so the block is skipped by moving the
                // stream position forward past it; this requires a seekable stream.
                reader.BaseStream.Position += assemblyBlockSize;
            }
        }

        //:<summary>
        //:Writes the compiled option assembly data, or 0 when there is none.
        //:</summary>
        public virtual void Save(BinaryWriter writer)
        {
            // A null writer writes nothing; otherwise the leading 0 mirrors the size check in
            // LoadLatestVersion.
            if (writer != null)
            {
                if (assemblyData != null)
                    assemblyData.Save(writer);
                else
                    writer.Write(0);
            }
        }

        /// <summary>
        /// Emits one enum per choice group that has children, named Enum plus the group's internal
        /// name, with the children's internal names as members. For example, a group named G with
        /// children A and B yields enum EnumG { A,B, }; the trailing comma is legal C#.
        /// </summary>
        private string GenerateWizardEnums()
        {
            if (wizardOptionList != null)
            {
                StringBuilder wizardEnums = new StringBuilder();

                string Childs = string.Empty;
                foreach (aaWizardOption node in wizardOptionList.WizardOptionMap.Values)
                {
                    if (node.Type == NodeType.ChoiceGroup && node.ChildNodes != null && node.ChildNodes.Count > 0)
                    {
                        foreach (aaWizardOption child in node.ChildNodes)
                        {
                            // Childs accumulates one group's member list and is reset after each
                            // enum so that groups do not share members.
                            Childs += NameConverter.GetInternalName(child.HierarchicalName) + ",";
                        }
                        
                        // Doubled braces in these format strings produce literal braces in the
                        // generated code, while {0} and {1} are substituted.
                        wizardEnums.AppendFormat(@"     

        [TypeConverter(typeof(ChoiceGroupTypeConverter))]
        public enum Enum{0}
        {{
               {1}
        }}

", NameConverter.GetInternalName(node.HierarchicalName), Childs);
                        Childs = string.Empty;
                    }
                }
                return wizardEnums.ToString();
            }
            return string.Empty;
        }

        private string GenerateWizardProperties()
        {
            if (wizardOptionList != null)
            {
                StringBuilder wizardProperties = new StringBuilder();

                foreach (aaWizardOption node in wizardOptionList)
                {
                    // Escapes the description for use inside a C# string literal. Backslashes are
                    // doubled first, so that the backslashes added before quotes are not doubled
                    // again: a"b\c becomes a\"b\\c. Line breaks are then removed, because a
                    // regular literal cannot span lines.
                    string NodeDescription = node.WizardDescription;
                    // Convert all the embedded quote to be escaped quote, so that we support multi line description for string data types.
                    NodeDescription = NodeDescription.Replace("\\", @"\\"); // Replacing any "\"  with "\\" because the string will be used in another C# code later
                    NodeDescription = NodeDescription.Replace("\"", "\\\""); // Replacing the every " with \", because that string will be used in C# code

                    NodeDescription = NodeDescription.Replace("\n", string.Empty);
                    NodeDescription = NodeDescription.Replace("\r", string.Empty);

                    
                    // Choice groups become properties of their generated enum type, and options
                    // become bool properties. Both setters raise PropertyChanged with null
                    // arguments; the handler wired in LoadWizardInstance ignores the arguments and
                    // runs the caller's action.
                    if (node.Type == NodeType.ChoiceGroup && node.ChildNodes != null && node.ChildNodes.Count > 0)
                    {
                        wizardProperties.AppendFormat(@"     
        [Browsable(true)]
        [BindableAttribute(true)]
        [CategoryAttribute(""\t\t\t\t\t\t\tWizard Options""), DescriptionAttribute(""{1}"")]
        public Enum{0} {0}
        {{
            get
            {{
                 return _{0};
            }}
            set
            {{
                
                 _{0} = value;

                if (PropertyChanged != null)
                    PropertyChanged(this, null);
            }}
        }}

", NameConverter.GetInternalName(node.HierarchicalName), NodeDescription);

                    }
                    else if (node.Type == NodeType.Option)
                    {
                        wizardProperties.AppendFormat(@"     
        [Browsable(true)]
        [BindableAttribute(true)]
        [CategoryAttribute(""\t\t\t\t\t\t\tWizard Options""), DescriptionAttribute(""{1}"")]
        public bool {0}
        {{
            get
            {{
                
                return _{0};
            }}
            set
            {{
                
                _{0} = value;

                if (PropertyChanged != null)
                    PropertyChanged(this, null);
            }}
        }}

", NameConverter.GetInternalName(node.HierarchicalName), NodeDescription);

                    }
                }
                return wizardProperties.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Declares a backing field _X and a default copy _XD for each option and for each choice
        /// group with a default child. The pair lets the overridden-values entries detect a change
        /// and reset it. choiceGroupCount counts only the choice groups that had a default.
        /// </summary>
        private string GenerateWizardFields()
        {
            if (wizardOptionList != null)
            {
                StringBuilder wizardFields = new StringBuilder();
                int groupCount = 0;

                foreach (aaWizardOption node in wizardOptionList.WizardOptionMap.Values)
                {
                    if (node.Type == NodeType.ChoiceGroup)
                    {
                        if (node.DefaultValueForChoiceGroup != null)
                        {
                            aaWizardOption DefaultChild = node.DefaultValueForChoiceGroup;
                            // The default is written as EnumParent.Child, using the default
                            // child's parent, which is expected to be this group.
                            wizardFields.AppendFormat(@"
        Enum{0} _{0} = {1};     
        Enum{0} _{0}D = {1};     

", NameConverter.GetInternalName(node.HierarchicalName), "Enum" + NameConverter.GetInternalName(DefaultChild.Parent.HierarchicalName) + "." + NameConverter.GetInternalName(DefaultChild.HierarchicalName));
                            groupCount++;
                        }
                    }
                    else if (node.Type == NodeType.Option)
                    {
                        // bool.ToString gives True or False, and lowering it yields the C#
                        // keywords true and false.
                        wizardFields.AppendFormat(@"
        bool _{0} = {1};   
        bool _{0}D = {1};   
", NameConverter.GetInternalName(node.HierarchicalName), node.DefaultValueForOption.ToString().ToLower(CultureInfo.CurrentCulture));
                    }
                }

                wizardFields.AppendFormat(@"
int choiceGroupCount = {0};
", groupCount);
                return wizardFields.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Each entry is keyed by the option's hierarchical name, not its internal name. Its
        /// ValueChanged value is built from four lambdas: one tests the field against its default,
        /// one reads it, one sets it from a string (Enum.Parse for groups, bool.Parse for options),
        /// and one resets it to the default. The final flag is false for groups and true for
        /// options.
        /// </summary>
        private string GenerateWizardOverriddenValuesDictionary()
        {
            if (wizardOptionList != null)
            {
                StringBuilder dictionary = new StringBuilder();

                foreach (aaWizardOption node in wizardOptionList.WizardOptionMap.Values)
                {
                    if (node.Type == NodeType.ChoiceGroup && node.ChildNodes != null && node.ChildNodes.Count > 0)
                    {
                        dictionary.AppendFormat(@"{{""{0}"", new ValueChanged (()=>{{return _{1} != _{1}D;}}, ()=>{{return _{1};}}, (x)=>{{_{1} = (Enum{1}) Enum.Parse(typeof(Enum{1}), x);}}, ()=>{{_{1} = _{1}D;}}, false) }},
", node.HierarchicalName, NameConverter.GetInternalName(node.HierarchicalName));
                    }
                    else if (node.Type == NodeType.Option)
                    {
                        dictionary.AppendFormat(@"{{""{0}"", new ValueChanged (()=>{{return _{1} != _{1}D;}}, ()=>{{return _{1};}}, (x)=>{{_{1} = bool.Parse(x);}}, ()=>{{_{1} = _{1}D;}}, true )}},
", node.HierarchicalName, this.nameConverter.GetInternalName(node.HierarchicalName));
                    }
                }
                return dictionary.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Maps each internal name to its X_rule method. It uses the same whitespace test as
        /// GenerateWizardRules, so every entry has a matching method.
        /// </summary>
        private string GenerateWizardRulesDictionary()
        {
            if (wizardOptionList != null)
            {
                StringBuilder rules = new StringBuilder();

                foreach (aaWizardOption node in wizardOptionList.WizardOptionMap.Values)
                {
                    if (!string.IsNullOrWhiteSpace(node.WizardExpressionString))
                    {
                        rules.AppendFormat(@"
 {{""{0}"", {0}_rule}},
",NameConverter.GetInternalName(node.HierarchicalName));
                    }
                }
                return rules.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Writes one {"key","value"} initializer entry per pair in the converter's
        /// internal-to-option map, as the map stands when Compile reaches this step.
        /// </summary>
        private string GenerateInternalToOptionDictionary()
        {
            StringBuilder entries = new StringBuilder();
            foreach (KeyValuePair<string, string> item in NameConverter.DictInternalToOptionNames)
            {
                entries.AppendFormat(" {{\"{0}\",\"{1}\"}}, \r\n", item.Key, item.Value);
            }

            return entries.ToString();
        }

        /// <summary>
        /// Writes the reverse map with the same entry shape as GenerateInternalToOptionDictionary.
        /// </summary>
        private string GenerateOptionToInternalDictionary()
        {
            StringBuilder entries = new StringBuilder();
            foreach (KeyValuePair<string, string> item in NameConverter.DictOptionToInternalNames)
            {
                entries.AppendFormat(" {{\"{0}\",\"{1}\"}}, \r\n", item.Key, item.Value);
            }

            return entries.ToString();
        }

        /// <summary>
        /// Maps each custom rule id to the method C{id} emitted by GenerateWizardCustomRules; with
        /// no rules, the result is empty.
        /// </summary>
        private string GenerateWizardCustomRulesDictionary()
        {
            StringBuilder rules = new StringBuilder();
            if (this.customRules != null && this.customRules.Count > 0)
            {               
                foreach (KeyValuePair<int, string> item in this.customRules)
                {
                    rules.AppendFormat(@"
 {{{0}, C{0}}},
", item.Key);
                }
            }
            return rules.ToString();
        }

        /// <summary>
        /// Each node with an expression becomes a parameterless bool method whose body is the
        /// node's expression, translated with the name converter.
        /// </summary>
        private string GenerateWizardRules()
        {
            if (wizardOptionList != null)
            {
                StringBuilder rules = new StringBuilder();

                foreach (aaWizardOption node in wizardOptionList.WizardOptionMap.Values)
                {
                    if (!string.IsNullOrWhiteSpace(node.WizardExpressionString))
                    {
                        rules.AppendFormat(@"
        private bool {0}_rule()
        {{
            return {1};
        }}

", NameConverter.GetInternalName(node.HierarchicalName), node.GetCompiledExpressionString(nameConverter));
                    }
                }
                return rules.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Compile is reached only from GetWizardOptionInstance when the option list is set and
        /// non-empty, so wizardOptionList is available for translating custom rule text.
        /// </summary>
        private string GenerateWizardCustomRules()
        {
            StringBuilder rules = new StringBuilder();
            if (this.customRules != null && this.customRules.Count > 0)
            {
                foreach (KeyValuePair<int, string> item in this.customRules)
                {
                    rules.AppendFormat(@"
        private bool C{0}()
        {{
            return {1};
        }}
", item.Key, wizardOptionList.GetCompiledExpressionString(item.Value, this.nameConverter));
                }
            }
            return rules.ToString();
        }

        /// <summary>
        /// For each choice group with children, the generated code passes the current value through
        /// CheckRuleOrFindNextChoice and casts the result back to the group's enum.
        /// </summary>
        private string GenerateWizardRefreshData()
        {
            if (wizardOptionList != null)
            {
                StringBuilder refreshStatements = new StringBuilder();

                foreach (aaWizardOption node in wizardOptionList)
                {
                    if (node.Type == NodeType.ChoiceGroup && node.ChildNodes != null && node.ChildNodes.Count > 0)
                    {
                        refreshStatements.AppendFormat(@"_{0} = (Enum{0})CheckRuleOrFindNextChoice(_{0});
", NameConverter.GetInternalName(node.HierarchicalName));
                    }
                }
                return refreshStatements.ToString();
            }
            return string.Empty;
        }
        #endregion

   
        /// <summary>
        /// Generated code is written to a temporary file, not kept in memory, so its bytes can be
        /// copied into AssemblyData for Save. NameConverter is cleared before any snippet is
        /// generated, because every generator registers names through it. The spliced template and
        /// Resources.OptionDynamicPropertiesStaticCode are compiled together as one assembly.
        /// </summary>
        private void Compile()
        {
            Dictionary<string, string> providerOptions = new Dictionary<string, string>();
            providerOptions.Add("CompilerVersion", Resources.CompilerVersion);
            using (CSharpCodeProvider codeProvider = new CSharpCodeProvider(providerOptions))
            {
                CompilerParameters parameters = new CompilerParameters();
                parameters.GenerateInMemory = false;
                parameters.GenerateExecutable = false;
                parameters.CompilerOptions = "/optimize";

                parameters.ReferencedAssemblies.Add("System.dll");
                parameters.ReferencedAssemblies.Add("System.Drawing.dll");
                parameters.ReferencedAssemblies.Add("System.Windows.Forms.dll");

                // Create data
                NameConverter.Clear();
                // Each Replace swaps every occurrence of a marker comment in the template for the
                // matching generated text.
                StringBuilder wizardSource = new StringBuilder(Resources.OptionDynamicProperties);

                wizardSource = wizardSource.Replace("//OptionEnums", GenerateWizardEnums());
                wizardSource = wizardSource.Replace("//Properties", GenerateWizardProperties());
                wizardSource = wizardSource.Replace("//Fields", GenerateWizardFields());
                wizardSource = wizardSource.Replace("//dictOverridden", GenerateWizardOverriddenValuesDictionary());
                wizardSource = wizardSource.Replace("//dictRules", GenerateWizardRulesDictionary());

                wizardSource = wizardSource.Replace("//dictI2O", GenerateInternalToOptionDictionary());
                wizardSource = wizardSource.Replace("//dictO2I", GenerateOptionToInternalDictionary());

                wizardSource = wizardSource.Replace("//dictCustomRules", GenerateWizardCustomRulesDictionary());

                wizardSource = wizardSource.Replace("//Rules", GenerateWizardRules());
                wizardSource = wizardSource.Replace("//CustomRules", GenerateWizardCustomRules());
                wizardSource = wizardSource.Replace("//RefreshData", GenerateWizardRefreshData());

                CompilerResults results = codeProvider.CompileAssemblyFromSource(parameters, wizardSource.ToString(), Resources.OptionDynamicPropertiesStaticCode);

                // On errors, each one is logged and assemblyData is left as it was; when called
                // from GetWizardOptionInstance it stays null, so no instance is created.
                if (results.Errors.HasErrors)
                {
                    foreach (CompilerError error in results.Errors)
                    {
                        Logger.LogError(error.ErrorText);
                    }
                }
                else
                {
                    if (File.Exists(results.PathToAssembly))
                    {
                        // When reached through GetWizardOptionInstance, assemblyData was just set
                        // to null, so a new AssemblyData is created here.
                        if (assemblyData == null)
                        {
                            assemblyData = new AssemblyData();
                        }
                        assemblyData.LoadAssemblyBinary(results.PathToAssembly);

                        IsEmpty = false;

                        // The binary has already been read into assemblyData, so a failed delete
                        // is ignored.
                        try
                        {
                            File.Delete(results.PathToAssembly);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // Turning off KeepFiles before calling Delete removes the compiler's other
                // temporary files.
                results.TempFiles.KeepFiles = false;
                results.TempFiles.Delete();

            }
        }

        /// <summary>
        /// Always drops the previous instance and compiled data first. With no option list or an
        /// empty one, it returns null and leaves assemblyData null, so a later Save writes 0.
        /// </summary>
        public object GetWizardOptionInstance(Action action)
        {
            ClearExistingPropertiesObject();
            
            // clear existing code
            assemblyData = null;
            // check whether the new code can be compiled at first
            if (wizardOptionList != null && wizardOptionList.WizardOptionMap.Count > 0)
            {
                //compile new code
                Compile();
                LoadWizardInstance(action);
            }
            return wizardPropertiesObject;
        }

        /// <summary>
        /// Uses whatever assembly assemblyData holds, whether compiled here or read by Load, and
        /// creates the generated type by its fixed full name. Returns null if there is no assembly
        /// or the type cannot be created.
        /// </summary>
        public object LoadWizardInstance(Action action)
        {
            ClearExistingPropertiesObject();

            Assembly compiledOptionAssembly = null;
            if (assemblyData != null)
            {
                compiledOptionAssembly = assemblyData.Assembly;
            }

            if (compiledOptionAssembly != null)
            {
                wizardPropertiesObject = compiledOptionAssembly.CreateInstance("ElleLix.Visualization.WizardOptions.OptionDynamicProperties");

                if (wizardPropertiesObject != null)
                {
                    // The delegate is kept in a field so that ClearExistingPropertiesObject can
                    // remove the same instance from the event.
                    propertyChangedEventHandler = (sender, e) => { action(); };

                    Type wizardPropertiesType = wizardPropertiesObject.GetType();
                    // The event and members are reached by reflection because the generated type
                    // exists only at run time.
                    EventInfo changedEvent = wizardPropertiesType.GetEvent("PropertyChanged");

                    if (changedEvent != null)
                    {
                        MethodInfo addMethod = changedEvent.GetAddMethod();
                        object[] addMethodParameters = new object[] { propertyChangedEventHandler };
                        addMethod.Invoke(wizardPropertiesObject, addMethodParameters);
                    }

                    getCustomRuleValue = wizardPropertiesType.GetMethod("GetCustomRuleValue");
                    overriddenValueInfo = wizardPropertiesType.GetProperty("OverriddenValues");
                }
            }

            return wizardPropertiesObject;
        }

        /// <summary>
        /// Only stores the list; it takes effect at the next GetWizardOptionInstance.
        /// </summary>
        public void SetWizardOptionList(aaWizardOptionList updateWizardOptionList)
        {
            this.wizardOptionList = updateWizardOptionList;
        }

        /// <summary>
        /// Reports a change when either map is null. Otherwise SequenceEqual compares key/value
        /// pairs in enumeration order, so the same entries enumerated in a different order also
        /// count as a change. The caller's dictionary itself is kept, not a copy.
        /// </summary>
        public bool SetCustomizedRules(Dictionary<int, string> updateCustomRules)
        {
            // check whether the two maps are equal 
            bool rulesChanged = true;
            if (this.customRules != null && updateCustomRules != null)
            {
                // check whether the map is changed
                rulesChanged = !updateCustomRules.SequenceEqual(this.customRules);
            }
            
            this.customRules = updateCustomRules;

            // return whether the map is changed
            return rulesChanged;
        }

        /// <summary>
        /// If an assembly is loaded but no instance exists, for example after Load, one is created
        /// first, with a null action.
        /// </summary>
        public bool GetCustomRuleValue(int id)
        {
            if (wizardPropertiesObject == null && assemblyData != null)
            {
                LoadWizardInstance(null);
            }

            // Returns true when there is no instance or the generated type has no
            // GetCustomRuleValue; otherwise it returns that method's boolean result for the id.
            return null == this.getCustomRuleValue || wizardPropertiesObject == null 
                ?  true : (bool)this.getCustomRuleValue.Invoke(this.wizardPropertiesObject, new object[] { id });

        }
        /// <summary>
        /// Unhooks the stored handler through the event's remove accessor before dropping the
        /// object; the reflected member fields are left as they are.
        /// </summary>
        private void ClearExistingPropertiesObject()
        {
            if ((wizardPropertiesObject != null) && (propertyChangedEventHandler != null))
            {
                Type dynamicPropertiesType = wizardPropertiesObject.GetType();
                EventInfo changedEvent = dynamicPropertiesType.GetEvent("PropertyChanged");
                if (changedEvent != null)
                {
                    MethodInfo removeMethodInfo = changedEvent.GetRemoveMethod();
                    object[] eventRemoveInvokeParameters = new object[] { propertyChangedEventHandler };
                    removeMethodInfo.Invoke(wizardPropertiesObject, eventRemoveInvokeParameters);
                }

                propertyChangedEventHandler = null;
            }

            wizardPropertiesObject = null;
        }

        #region DataMembers

        aaWizardOptionList wizardOptionList = null;

        // dynamic instance
        Object wizardPropertiesObject = null;

        // Overridden Values
        PropertyInfo overriddenValueInfo = null;

        // Save/Load Bin
        AssemblyData assemblyData = null;

        // Cache
        IAssemblyDataCache assemblyDataCache = null;

        // Proxy string identify the assembly data for this Configurable Aspect instance.
        string assemblyDataId = null;

        // Internal Naming conversion.
        InternalNameConverter nameConverter = null;
        /// <summary>
        /// Custom rule expressions keyed by id; each id becomes the suffix of a generated method
        /// C{id}.
        /// </summary>
        Dictionary<int, string> customRules = null;

        /// <summary>
        /// The generated type's GetCustomRuleValue method, cached by LoadWizardInstance.
        /// </summary>
        MethodInfo getCustomRuleValue = null;
        #endregion

        PropertyChangedEventHandler propertyChangedEventHandler = null;
    }
}
