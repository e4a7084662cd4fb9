/*
 * Models one node in a tree of wizard options: a plain option, a choice group, or a choice inside
 * a group. Each node has a name, a description, a default value and an optional rule expression.
 * Names stay unique through the owning list's WizardOptionMap, which is keyed by hierarchical name
 * such as "Group.Choice". Renaming a node re-keys the node and its children and rewrites every
 * expression that referenced the old name. Setting a rule checks each referenced name through
 * ValidateToken and test-compiles the rule as a C# boolean. Its expression id is then recorded on
 * every referenced option, and the tree persists to XML or to a versioned binary layout.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Xml;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using ElleLix.Diagnostics;
using ElleLix.Visualization.WizardOptions.Properties;
using System.CodeDom.Compiler;
using Microsoft.CSharp;

namespace ElleLix.Visualization.WizardOptions
{
    /// <summary>
    /// Implements ITokenValidator so the expression compiler can ask this option whether a
    /// referenced name is acceptable (ValidateToken) and how to turn it into C# text
    /// (ConvertToken).
    /// </summary>
    [TypeConverter(typeof(ChoiceTypeConverter))]
    public class aaWizardOption : IDisposable, ITokenValidator, INotifyPropertyChanged
    {
        /// <summary>
        /// Local name only; the dotted form is built on demand by HierarchicalName. The empty
        /// default matters because the Name setter treats an empty previous name as a first
        /// assignment and then skips the Modify notification.
        /// </summary>
        String wizardOptionName = string.Empty;
        /// <summary>
        /// Holds two kinds of value. For an Option it is 1 or 0 for a true or false default. For a
        /// ChoiceGroup it is the OptionId of the default child. -1 means nothing has been chosen
        /// yet.
        /// </summary>
        int selectedChoiceId = -1;
        /// <summary>
        /// Index of this option's rule in the shared expression list. -1 means no rule is stored,
        /// and the WizardExpressionString setter then appends a new expression instead of editing
        /// one.
        /// </summary>
        int wizardExpressionId = -1;
        /// <summary>
        /// Owning list that supplies WizardOptionMap, the LastId counter and the change callbacks.
        /// Most members use it without a null check, so it must be set for anything beyond the
        /// name-only constructor.
        /// </summary>
        aaWizardOptionList wizardOptionManager = null;
        /// <summary>
        /// Selects the behaviour of several members: ChoiceGroup, Choice and Option are handled
        /// differently by the default-value properties, loading, saving and token validation.
        /// </summary>
        NodeType wizardOptionType;
        string wizardDescription = string.Empty;

        /// <summary>
        /// Populated for choice groups when loading; stays null until then, so callers test
        /// HasChildNodes rather than the list itself.
        /// </summary>
        List<aaWizardOption> childNodes = null;
        /// <summary>
        /// A boolean to indicate whether the option is being utilized in a graphic
        /// </summary>
        bool isIncluded = false;
        /// <summary>
        /// Suppresses property change notifications while set
        /// </summary>
        bool suspendPropertyChangeEvents = false;
        /// <summary>
        /// The grid column variable for the grid view inside wizard option editor
        /// </summary>
        bool isSelected = false;
        /// <summary>
        /// The hierarchical name of the wizard option.
        /// The variable holds the full name information for the choices.
        /// </summary>
        string hierarchicalName;
        /// <summary>
        /// For Choice this variable should point parent i.e ChoiceGroup and
        /// For ChoiceGroup, this variable should point to NULL
        /// </summary>
        aaWizardOption parent = null;

        /// <summary>
        /// The Wizard Expression Manager
        /// </summary>
        aaWizardExpressionList wizardExpressionManager = null;
        /// <summary>
        /// Identifier that a choice group stores in selectedChoiceId to mark its default child; it
        /// is also written to the binary stream.
        /// </summary>
        int optionId;

        /// <summary>
        /// The list of Option Id's referenced by this option
        /// </summary>
        List<int> referenceExpressionList;
        /// <summary>
        /// Set by a group's DefaultValueForChoiceGroup setter on each of its choices, true only on
        /// the chosen one.
        /// </summary>
        bool defaultValueForChoiceGroupSet;
        /// <summary>
        /// Held and exposed through AssociatedLayers; nothing in this class reads it.
        /// </summary>
        ArrayList associatedLayers;

        #region "Load & SaveXML"

        /// <summary>
        /// XML element and attribute names shared by Load and Save; renaming any of them stops
        /// existing files from loading those values.
        /// </summary>
        private const string XMLWizardOptionChoice = "Choice";
        private const string XMLWizardOptionName = "Name";
        private const string XMLWizardOptionDescription = "Description";
        private const string XMLWizardOptionRule = "Rule";
        private const string XMLWizardOptionDefaultValue = "DefaultValue";

        #endregion

        #region Constructors

        /// <summary>
        /// Sets only the name. The manager, the expression manager and the reference list stay
        /// null, so the members that depend on them need one of the other constructors.
        /// </summary>
        public aaWizardOption(string name)
        {
            wizardOptionName = name;
        }

        /// <summary>
        /// Allocates the next id by pre-incrementing the manager's LastId. For example, with LastId
        /// at 4 the option gets id 5 and LastId becomes 5. This constructor also creates the empty
        /// reference list that the load methods append to.
        /// </summary>
        public aaWizardOption(aaWizardOptionList wizardOptionList)
        {
            WizardOptionManager = wizardOptionList;
            this.optionId = ++WizardOptionManager.LastId;
            this.referenceExpressionList = new List<int>();
        }

        /// <summary>
        /// Advances LastId the same way as the other constructor and then replaces the allocated id
        /// with the id passed in.
        /// </summary>
        public aaWizardOption(aaWizardOptionList wizardOptionList, int wizardOptionId)
        {

            WizardOptionManager = wizardOptionList;
            this.optionId = ++WizardOptionManager.LastId;
            this.optionId = wizardOptionId;
            this.referenceExpressionList = new List<int>();
        }

        /// <summary>
        /// Passes false so the finalizer touches no managed state; map removal and child disposal
        /// happen only through an explicit Dispose.
        /// </summary>
        ~aaWizardOption()
        {
            Dispose(false);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Builds the copy through the manager constructor, which uses up a new LastId value, and
        /// then copies the name, description, expression link, cached hierarchical name and id.
        /// Children, parent, type and default value are not copied.
        /// </summary>
        public aaWizardOption Clone()
        {
            aaWizardOption wo = new aaWizardOption(this.WizardOptionManager);
            this.suspendPropertyChangeEvents = true;
            wo.wizardOptionName = this.wizardOptionName;
            wo.wizardDescription = this.wizardDescription;
            wo.wizardExpressionManager = this.wizardExpressionManager;
            wo.wizardExpressionId = this.wizardExpressionId;
            // The expression id is copied first, so this assignment goes through the setter's
            // existing-id path. It rewrites the shared expression in place and raises change
            // notifications on the copy.
            wo.WizardExpressionString = this.WizardExpressionString;
            wo.hierarchicalName = this.hierarchicalName;
            // Replaces the id just allocated, so the copy ends up with the same OptionId as the
            // source.
            wo.optionId = this.optionId;
            this.suspendPropertyChangeEvents = false;
            return wo;
        }

        #endregion

        #region Public properties

        public string Name
        {
            get { return wizardOptionName; }
            set
            {
                // Null or empty input is ignored silently, so the blank-name error in IsValidName
                // is never raised from this setter.
                if (String.IsNullOrEmpty(value))
                    return;
                // The name as it was before the change. It is needed later to remove the old map
                // key and to rewrite expressions that mention it.
                string tempHierarchicalName = HierarchicalName;
                string oldName = wizardOptionName;
                // A change only in letter case just stores the new casing. It skips validation and
                // the map update, so the map key keeps its old casing.
                if (wizardOptionName.Equals(value, StringComparison.CurrentCultureIgnoreCase))
                    wizardOptionName = value;
                else if (IsValidName(value))
                {
                    string name = value;
                    string strError = string.Empty;
                    // For a choice, the map key becomes the parent's name, a dot and the new name;
                    // for example parent "Color" and value "Red" give "Color.Red". IsValidName
                    // throws rather than returning false, so invalid names leave this setter by
                    // exception.
                    if (parent != null)
                        hierarchicalName = name = this.Parent.Name + "." + value;
                    // Check for the Duplicate afer updating hierarchical name
                    if (null != wizardOptionManager && wizardOptionManager.WizardOptionMap.ContainsKey(name))
                    {
                        // The duplicate check uses the full key, so two groups may each hold a
                        // choice with the same local name.
                        strError = ElleLix.Visualization.WizardOptions.Properties.Resources.WizardOption_InvalidNameDuplicate;
                        throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, strError, value));
                    }
                    // This must run before wizardOptionName changes. The child keys it removes are
                    // built from each child's HierarchicalName, which reads this option's current
                    // Name.
                    if (this.HasChildNodes)
                    {
                        UpdateChildWizardOptionMap(name);
                    }

                    // A first naming has an empty previous hierarchical name, so there is no old
                    // key to remove.
                    if (!string.IsNullOrEmpty(tempHierarchicalName))
                        WizardOptionManager.WizardOptionMap.Remove(tempHierarchicalName);
                    wizardOptionName = value;
                    // The duplicate check above is what keeps this Add from meeting an existing
                    // key.
                    WizardOptionManager.WizardOptionMap.Add(name, this);

                    //Persist the modified state only if there is any change.
                    if (!this.suspendPropertyChangeEvents)
                    {
                        // Packs the names into the event values. Renaming the choice Red to Blue
                        // under Color gives the old value "Red*Color.Blue" and the new value
                        // "Blue*Color.Red". An option with no parent renamed from A to B gives
                        // "A*B" and "B*A".
                        OnPropertyChanged(XMLWizardOptionName, oldName + "*" + name,
                            value + "*" + tempHierarchicalName);
                    }
                }
                // Tells the manager about a rename only when the option already had a name. This
                // also happens for a case-only change and for an exact repeat of the current name.
                if (!string.IsNullOrEmpty(oldName))//Option Name edit
                    WizardOptionManager.OnOptionChange(
                        this,
                        new WizardOptionEventArgs(
                            wizardOptionName,
                            WizardOptionCommon.OptionNameState.Modify,
                            true));

                // The comparison is ordinal, so a change only in case also counts as a rename and
                // rewrites the referencing expressions.
                if (this.referenceExpressionList != null && !tempHierarchicalName.Equals(this.HierarchicalName))
                {
                    UpdateExpressionList(this.referenceExpressionList, tempHierarchicalName, this.HierarchicalName);
                }
                // Persist change to File
                WizardOptionManager.OnWizardOptionChange();
            }
        }

        public string WizardDescription
        {
            // Description changes bypass validation and map handling; only the text and the
            // notifications are involved.
            get { return wizardDescription; }
            set
            {
                // Null is ignored. The comparison is case-sensitive, so resubmitting identical
                // text neither notifies nor persists.
                if (value != null && !value.Equals(wizardDescription, StringComparison.CurrentCulture))
                {
                    string tempDescription = wizardDescription;
                    wizardDescription = value;

                    //Persist the modified state only if there is any change.
                    if (this.suspendPropertyChangeEvents == false)
                    {
                        // The old value carries the previous description and the hierarchical name
                        // joined by "*", so a handler can tell which option changed.
                        OnPropertyChanged("WizardDescription", tempDescription + "*" + this.HierarchicalName, wizardDescription);
                    }
                    // Persist change to File
                    WizardOptionManager.OnWizardOptionChange();
                }
            }
        }

        /// <summary>
        /// While this is true the setters skip PropertyChanged but still call OnWizardOptionChange.
        /// IsSelected ignores it entirely.
        /// </summary>
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public bool SuspendPropertyChangeEvents
        {
            get { return suspendPropertyChangeEvents; }
            set { suspendPropertyChangeEvents = value; }
        }

        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public bool PropertyChageEventAdded { get; set; }

        /// <summary>
        /// Changing the id of a choice detaches it from its group's selectedChoiceId; the group
        /// getter then falls back to its first child.
        /// </summary>
        [Browsable(false)]
        public int OptionId
        {
            get { return this.optionId; }
            set { this.optionId = value; }
        }

        /// <summary>
        /// Raw access with no notification or persistence, unlike the DefaultValue properties built
        /// on the same field.
        /// </summary>
        [Browsable(false)]
        public int SelectedChoiceId
        {
            get { return this.selectedChoiceId; }
            set { this.selectedChoiceId = value; }
        }

        public string WizardExpressionString
        {
            // Looks the rule up in the expression manager by id and returns empty when no id is
            // set or no expression has that id.
            get
            {
                string expString = string.Empty;
                if (this.wizardExpressionId != -1)
                {
                    aaWizardExpression wizadExpression = wizardExpressionManager.GetWizardExpression(this.wizardExpressionId);
                    if (null != wizadExpression)
                    {
                        expString = wizadExpression.ExpressionString;
                    }                    
                }
                return expString;
            }
            set
            {
                // The value read here is the text before the change, taken before the setter
                // alters any state; it goes into the event's old value.
                bool ifSetValueSucceed = false;
                string oldString = WizardExpressionString;
                // Trimmed before validation and storage, so "  A  " is stored as "A".
                if (!string.IsNullOrEmpty(value))
                    value = value.Trim();
                // IsValidExpression throws on a bad rule instead of returning false, and it treats
                // null or empty as valid. It also records the new references before the old ones
                // are cleared below.
                if (IsValidExpression(value, this.wizardExpressionId, this.WizardExpressionManager, this.WizardOptionManager, this))
                {
                    if (this.wizardExpressionId != -1)
                    {
                        //Get Old expression for reference
                        string oldExpression = wizardExpressionManager.GetWizardExpression(this.wizardExpressionId).ExpressionString;
                        // List.Remove drops one occurrence per name. For example, changing "A &&
                        // B" to "A" first adds this id to A, then removes one entry each from A
                        // and B. A therefore keeps one entry and B loses its entry.
                        ClearNotificationList(oldExpression, this.wizardExpressionId, this.WizardExpressionManager, this.WizardOptionManager, this);
                    }

                    //Update the current expression node with the new expression
                    aaWizardExpression wizExp = null;
                    // An existing expression is edited in place, including to an empty string.
                    // Clearing a rule therefore keeps its id and its entry in the expression list.
                    if (this.wizardExpressionId != -1)
                    {
                        wizExp = wizardExpressionManager.GetWizardExpression(this.wizardExpressionId);
                        if (wizExp != null)
                        {
                            wizExp.ExpressionString = value;
                            ifSetValueSucceed = true;
                        }
                    }
                    else if (!string.IsNullOrEmpty(value))//Only if it is a new string and not string.Empty
                    {
                        // The new id is the current count; with three expressions stored the new
                        // one gets id 3. UpdateWizardOptionReferenceList recorded this same count
                        // while the id was still -1, so the references match this id.
                        wizardExpressionId = wizardExpressionManager.Count;
                        this.wizardExpressionManager.Add(new aaWizardExpression(value, wizardExpressionId));
                        ifSetValueSucceed = true;
                    }

                    // Clearing a rule that was never stored changes nothing, so it neither
                    // notifies nor persists.
                    if (ifSetValueSucceed)
                    {
                        //Persist the modified state only if there is any change.
                        if (this.suspendPropertyChangeEvents == false)
                        {
                            OnPropertyChanged("WizardExpressionString",
                                oldString + "*" + this.HierarchicalName,
                                WizardExpressionString);
                        }
                        // Persist change to File
                        WizardOptionManager.OnWizardOptionChange();
                    }
                }
            }
        }

        public bool DefaultValueForOption
        {
            get
            {
                // Reads true only when the stored id is exactly 1. Both 0 and the unset value -1
                // read as false.
                return this.selectedChoiceId.ToString(CultureInfo.CurrentCulture) == "1";
            }
            set
            {
                // The raw id is kept for the change test. Going from -1 to 0 counts as a change
                // even though the getter returns false both times.
                int tempDefaultValue = this.selectedChoiceId;
                bool oldValue = this.DefaultValueForOption;
                if (value)
                {
                    this.selectedChoiceId = 1;
                }
                else
                {
                    this.selectedChoiceId = 0;
                }

                if (tempDefaultValue != this.selectedChoiceId)
                {
                    if (this.suspendPropertyChangeEvents == false)
                    {
                        // The old value is the previous boolean text joined to the hierarchical
                        // name, for example "False*Color"; the new value is the boolean itself.
                        OnPropertyChanged("DefaultValueForOption", oldValue.ToString() + "*" + this.HierarchicalName, this.DefaultValueForOption);
                    }
                    // Persist change to File
                    WizardOptionManager.OnWizardOptionChange();
                }
            }
        }

        public aaWizardOption DefaultValueForChoiceGroup
        {
            get
            {
                // Returns null for any node that is not a choice group or that has no children.
                if (wizardOptionType == NodeType.ChoiceGroup)
                {
                    if (null != childNodes && childNodes.Count > 0)
                    {
                        if (this.selectedChoiceId == -1)
                        {
                            // The getter also writes back state: an unset group adopts its first
                            // child as the default.
                            this.selectedChoiceId = childNodes[0].OptionId;
                            return childNodes[0];
                        }
                        else
                        {
                            aaWizardOption defaultValueChoice = null;
                            // Null entries are skipped while searching for the child whose
                            // OptionId equals the stored id.
                            for (int i = 0; i < childNodes.Count; i++)
                            {
                                if (null != this.childNodes[i] &&
                                    this.childNodes[i].OptionId == this.selectedChoiceId)
                                {
                                    defaultValueChoice = this.childNodes[i];
                                    break;
                                }
                            }
                            //In case we don't find the optionID; return the first child choice.
                            if (null == defaultValueChoice)
                            {
                                // A stale id is replaced by the first child's id. For example,
                                // with children 7, 8 and 9, a stored 8 returns the second child,
                                // while a stored 12 returns the first child and the stored id
                                // becomes 7.
                                this.selectedChoiceId = childNodes[0].OptionId;
                                defaultValueChoice = childNodes[0];
                            }
                            return defaultValueChoice;
                        }
                    }
                }
                return null;
            }
            set
            {
                // The stored id is captured before the getter on the next line runs. The getter
                // may normalise the id, but the change test compares against the raw value.
                int tempDefaultValue = this.selectedChoiceId;
                string oldValue = DefaultValueForChoiceGroup.HierarchicalName;
                if (value != null)
                {
                    this.selectedChoiceId = value.OptionId;
                }
                else
                {
                    // Null stores -1, and the next read of the getter turns that back into the
                    // first child.
                    this.selectedChoiceId = -1;
                }

                if (tempDefaultValue != this.selectedChoiceId)
                {
                    // Leaves exactly the matching choices flagged; every other non-null choice is
                    // reset to false.
                    foreach (aaWizardOption choice in this.childNodes)
                    {
                        if (null != choice)
                        {
                            choice.DefaultValueForChoiceGroupSet = false;
                            if (choice.OptionId == this.selectedChoiceId)
                            {
                                choice.DefaultValueForChoiceGroupSet = true;
                            }
                        }
                    }

                    if (this.suspendPropertyChangeEvents == false)
                    {
                        // The new value is read back through the getter, so the event reports the
                        // child's hierarchical name, for example "Color.Red".
                        OnPropertyChanged("DefaultValueForChoiceGroup", oldValue + "*" + this.HierarchicalName, this.DefaultValueForChoiceGroup.HierarchicalName);
                    }
                    // Persist change to File
                    WizardOptionManager.OnWizardOptionChange();
                }
            }
        }

        public bool DefaultValueForChoiceGroupSet
        {
            // Within this class, only the group's DefaultValueForChoiceGroup setter assigns this
            // flag.
            get { return defaultValueForChoiceGroupSet; }
            set { defaultValueForChoiceGroupSet = value; }
        }

        [Browsable(false)]
        public List<int> RefExpressionList
        {
            get
            {
                // Returns the live list of expression ids whose rules mention this option.
                // Changing it directly changes reference tracking and what
                // RetrieveOptionReferences reports.
                return this.referenceExpressionList;
            }
        }

        [Browsable(false)]
        public NodeType Type
        {
            // XML loading reads this before and during parsing, so the caller must set the type
            // before calling Load(XmlNode, uint).
            get { return wizardOptionType; }
            set { wizardOptionType = value; }
        }

        [Browsable(false)]
        public List<aaWizardOption> ChildNodes
        {
            // Replacing the list does not update WizardOptionMap or the children's Parent links.
            get { return childNodes; }
            set { childNodes = value; }
        }

        [Browsable(false)]
        public bool HasChildNodes
        {
            // True only when the list exists and holds at least one entry, null or not.
            get { return null != childNodes && childNodes.Count > 0; }
        }

        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public bool IsIncluded
        {
            get { return isIncluded; }
            set { isIncluded = value; }
        }

        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public bool IsSelected
        {
            // The setter raises PropertyChanged with null values whenever the value changes,
            // regardless of SuspendPropertyChangeEvents.
            get { return isSelected; }
            set
            {
                if (value != this.isSelected)
                {
                    this.isSelected = value;
                    OnPropertyChanged("IsSelected", null, null);
                }
            }
        }

        [Browsable(false)]
        public int WizardOptionExpressionId
        {
            // Raw access to the expression index; the setter does not touch any reference list.
            get { return wizardExpressionId; }
            set { wizardExpressionId = value; }
        }

        [Browsable(false)]
        public aaWizardExpressionList WizardExpressionManager
        {
            get { return wizardExpressionManager; }
            set { wizardExpressionManager = value; }
        }

        [Browsable(false)]
        public aaWizardOptionList WizardOptionManager
        {
            get { return this.wizardOptionManager; }
            // Only assemblies that can see internal members may rebind an option to another list.
            internal set { this.wizardOptionManager = value; }
        }

        [Browsable(false)]
        public string HierarchicalName
        {
            get
            {
                // Recomputed on every read and cached in the field. Only the parent's local Name
                // is used, so the result is at most two levels deep, for example "Color.Red".
                hierarchicalName = wizardOptionName;
                if (null != parent)
                {
                    hierarchicalName = parent.Name + "." + hierarchicalName;
                }
                return hierarchicalName;
            }
        }

        [Browsable(false)]
        public aaWizardOption Parent
        {
            // Setting the parent does not re-key the map; the Name setter and the load paths
            // handle registration.
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// Associated Layer list's
        /// </summary>
        [Browsable(false)]
        public ArrayList AssociatedLayers
        {
            get { return this.associatedLayers; }
            set { this.associatedLayers = value; }
        }

        #endregion

        #region "Event Handling"

        /// <summary>
        /// Handlers receive WizardOptionPropertyChangedEventArgs, which carries the old and new
        /// values built by each setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = null;

        /// <summary>
        /// Raises the event only when a handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new WizardOptionPropertyChangedEventArgs(propertyName, oldValue, newValue));
            }

        }

        #endregion

        /// <summary>
        /// One value shared by every instance. ValidateToken appends messages to it separated by
        /// CRLF, IsValidExpression throws with it and then clears it, and ApplyWizardOptionsRule
        /// clears it before each option.
        /// </summary>
        public static string InvalidExpressionMessage { get; set; } = string.Empty;

        [Browsable(false)]
        private string TempExpressionString { get; set; }

        /// <summary>
        /// Returns true only when the key names an option in the map that is not a group, not this
        /// option, not a sibling choice and not one of this group's own choices. Each rejection
        /// appends its message to InvalidExpressionMessage. It returns false without a message when
        /// there is no manager or map.
        /// </summary>
        public bool ValidateToken(string key)
        {
            if (this.WizardOptionManager != null && wizardOptionManager.WizardOptionMap != null)
            {
                string exceptionMessage = string.Empty;
                if (wizardOptionManager.WizardOptionMap.ContainsKey(key))
                {
                    aaWizardOption referencedOption = wizardOptionManager.WizardOptionMap[key];
                    // Groups cannot be referenced directly in a rule, only their choices.
                    if (referencedOption.Type == NodeType.ChoiceGroup)
                    {
                        exceptionMessage = String.Format(CultureInfo.InvariantCulture, ElleLix.Visualization.WizardOptions.Properties.Resources.INVALIDRULE_CONFIG_CHOICEGROUP, referencedOption.Name);
                        if (aaWizardOption.InvalidExpressionMessage.Length == 0)
                            aaWizardOption.InvalidExpressionMessage = exceptionMessage;
                        else
                            aaWizardOption.InvalidExpressionMessage = InvalidExpressionMessage + "\r\n" + exceptionMessage;
                        return false;
                    }                   
                    // Rejects a reference to this option itself, compared without regard to case.
                    if (referencedOption.HierarchicalName.Equals(this.HierarchicalName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        exceptionMessage = String.Format(CultureInfo.InvariantCulture, ElleLix.Visualization.WizardOptions.Properties.Resources.INVALIDRULE_CONFIG_OWNOPTION, referencedOption.HierarchicalName);
                        if (aaWizardOption.InvalidExpressionMessage.Length == 0)
                            aaWizardOption.InvalidExpressionMessage = exceptionMessage;
                        else
                            aaWizardOption.InvalidExpressionMessage = InvalidExpressionMessage + "\r\n" + exceptionMessage;
                        return false;
                    }
                    else if (referencedOption.Type == NodeType.Choice && this.Parent != null && referencedOption.Parent != null && referencedOption.Parent.Name.Equals(this.Parent.Name,StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Rejects a reference to a sibling choice; for example, a rule on
                        // "Color.Red" may not reference "Color.Blue". Parents are compared by
                        // name.
                        exceptionMessage = String.Format(CultureInfo.InvariantCulture, ElleLix.Visualization.WizardOptions.Properties.Resources.INVALIDRULE_CONFIG_SIBLING_CHOICE, referencedOption.HierarchicalName);
                        if (aaWizardOption.InvalidExpressionMessage.Length == 0)
                            aaWizardOption.InvalidExpressionMessage = exceptionMessage;
                        else
                            aaWizardOption.InvalidExpressionMessage = InvalidExpressionMessage + "\r\n" + exceptionMessage;
                        return false;
                    }
                    else if (this.Type == NodeType.ChoiceGroup && referencedOption.Parent != null && referencedOption.Parent.Name.Equals(Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Rejects a group whose rule references one of its own choices, such as a
                        // rule on "Color" that references "Color.Red".
                        exceptionMessage = String.Format(CultureInfo.InvariantCulture, ElleLix.Visualization.WizardOptions.Properties.Resources.INVALIDRULE_CONFIG_CHILD, referencedOption.HierarchicalName);
                        if (aaWizardOption.InvalidExpressionMessage.Length == 0)
                            aaWizardOption.InvalidExpressionMessage = exceptionMessage;
                        else
                            aaWizardOption.InvalidExpressionMessage = InvalidExpressionMessage + "\r\n" + exceptionMessage;
                        return false;
                    }
                    return true;
                }
                else
                {
                    // The key is not in the map, so this is an unknown name.
                    exceptionMessage = String.Format(CultureInfo.InvariantCulture, ElleLix.Visualization.WizardOptions.Properties.Resources.INVALID_WIZARDOPTION, key);
                    if (aaWizardOption.InvalidExpressionMessage != null)
                    {
                        if (aaWizardOption.InvalidExpressionMessage.Length == 0)
                            aaWizardOption.InvalidExpressionMessage = exceptionMessage;
                        else
                            aaWizardOption.InvalidExpressionMessage = InvalidExpressionMessage + "\r\n" + exceptionMessage;
                    }
                    return false;

                }
            }
            return false;
        }

        /// <summary>
        /// Turns a reference into C# text for a compiled rule. Suppose the converter maps "Color"
        /// to X and "Color.Red" to Y. A choice then becomes "(_X == EnumX.Y)", and an option
        /// becomes "_" followed by its converted name. An unknown key, a group or a null converter
        /// yields "true".
        /// </summary>
        public string ConvertToken(string key, InternalNameConverter nameConverter)
        {
            string result = "true";
            aaWizardOption referencedOption;
            if (null != wizardOptionManager && wizardOptionManager.WizardOptionMap.TryGetValue(key, out referencedOption) && null != nameConverter)
            {
                if (referencedOption.Type == NodeType.Choice)
                {
                    result = String.Format(CultureInfo.InvariantCulture, "(_{0} == Enum{0}.{1})", nameConverter.GetInternalName(referencedOption.Parent.HierarchicalName), nameConverter.GetInternalName(referencedOption.HierarchicalName));
                }
                else if (referencedOption.Type == NodeType.Option)
                {
                    result = String.Format(CultureInfo.InvariantCulture, "_{0}", nameConverter.GetInternalName(referencedOption.HierarchicalName));
                }
            }
            return result;
        }

        #region Dispose

        /// <summary>
        /// Suppresses finalization because the managed cleanup is already done here.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes this option from its manager before the children; each child's own
                // Dispose removes the child from the manager in the same way.
                if (wizardOptionManager != null)
                    wizardOptionManager.Remove(this);

                if (HasChildNodes)
                {
                    // The count is captured once. Each slot is disposed and set to null before the
                    // list is cleared.
                    for (int childCount = childNodes.Count, index = 0; index < childCount; index++)
                    {
                        aaWizardOption child = childNodes[index];
                        if (null != child)
                            child.Dispose();
                        childNodes[index] = null;
                    }
                    childNodes.Clear();
                }
            }
        }

        #endregion

        /// <summary>
        /// A graphic version of 0 loads nothing; every version from 1 upward is read by the same
        /// XML reader.
        /// </summary>
        public virtual void Load(XmlNode node, uint graphicVersion)
        {
            //Loadversion uses Enums accross various versions. Enums(Instruction) were getting added happening for different version resulting 
            //in undesired values being loaded. So, limiting it to diff versions rather than being a black box load for all graphic versions.
            if (graphicVersion >= 1)
                LoadLatestVersion(node, graphicVersion);
        }

        /// <summary>
        /// Reads this node's own attributes first. For a choice group it then builds one choice per
        /// child element, sharing this option's manager and expression manager.
        /// </summary>
        private void LoadLatestVersion(XmlNode node, uint graphicVersion)
        {
            if (null == node)
                return;

            // Type is not read from XML, so the group test below depends on the type set by the
            // caller.
            LoadWizardOptionContent(node, this);
            if (wizardOptionType == NodeType.ChoiceGroup)
            {
                // -1 when the element exposes no child list, which skips child loading.
                int childCount = node.ChildNodes != null ? node.ChildNodes.Count : -1;
                // The group's DefaultValue attribute holds a choice name, which is matched without
                // regard to case against each loaded child.
                XmlNode defaultValueAttribute = node.Attributes.GetNamedItem(XMLWizardOptionDefaultValue);
                string childMessage = string.Empty;
                if (childCount > 0)
                {
                    childNodes = new List<aaWizardOption>();
                    bool found = false;
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        aaWizardOption childOption = new aaWizardOption(this.wizardOptionManager);
                        childOption.WizardExpressionManager = this.wizardExpressionManager;
                        // The parent is set before the content loads. That way the Name setter
                        // inside builds and registers the dotted key, such as "Color.Red".
                        childOption.Parent = this;
                        childOption.Type = NodeType.Choice;
                        try
                        {
                            // A child whose content fails to load, for example because its name is
                            // invalid or a duplicate and the Name setter throws, is logged and
                            // disposed; loading continues with the next child.
                            LoadWizardOptionContent(child, childOption);
                        }
                        catch (System.Exception loadOptionException)
                        {
                            Logger.LogWarning(String.Format(CultureInfo.CurrentCulture, "[{0}] {1}", wizardOptionManager.SymbolName, loadOptionException.Message));
                            childOption.Dispose();
                            continue;
                        }
                        childNodes.Add(childOption);
                        if (null != defaultValueAttribute && String.Compare(childOption.Name, defaultValueAttribute.Value, StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            this.selectedChoiceId = childOption.optionId;
                            found = true;
                        }

                        // The Name setter has normally registered the key already, so this Add
                        // runs only when the key is still missing.
                        if(!wizardOptionManager.WizardOptionMap.ContainsKey(childOption.HierarchicalName))
                            wizardOptionManager.WizardOptionMap.Add(childOption.HierarchicalName, childOption);
                    }
                    // Warns when the DefaultValue attribute names no child that loaded
                    // successfully; the group then falls back to its first child when read.
                    if (null != defaultValueAttribute && !string.IsNullOrEmpty(defaultValueAttribute.Value) && !found)
                    {
                        childMessage = String.Format(CultureInfo.CurrentCulture, ElleLix.Visualization.WizardOptions.Properties.Resources.INVALID_WIZARD_CHOICEGROUP_DEFAULTVALUE, defaultValueAttribute.Value);
                    }
                }
                else if (null != defaultValueAttribute && !string.IsNullOrEmpty(defaultValueAttribute.Value))
                {
                    // A group without child elements but with a non-empty DefaultValue gets the
                    // same warning.
                    childMessage = String.Format(CultureInfo.CurrentCulture, ElleLix.Visualization.WizardOptions.Properties.Resources.INVALID_WIZARD_CHOICEGROUP_DEFAULTVALUE, defaultValueAttribute.Value);
                }
                // At most one warning per group, prefixed with the symbol name and the group's
                // hierarchical name.
                if (!string.IsNullOrEmpty(childMessage))
                    Logger.LogWarning(String.Format(CultureInfo.CurrentCulture, "[{0}] [{1}]: {2}", wizardOptionManager.SymbolName, this.HierarchicalName, childMessage));
            }
        }

        /// <summary>
        /// Writes this option's attributes onto nodeIn, then appends a Choice element for each
        /// non-null child. Only one level of children is written.
        /// </summary>
        public virtual void Save(System.Xml.XmlDocument doc, System.Xml.XmlNode nodeIn)
        {
            if (null == doc || null == nodeIn)
                return;

            SaveWizardOptionContent(doc, nodeIn, this);

            if (HasChildNodes)
            {
                foreach (aaWizardOption tempwizardOption in ChildNodes)
                {
                    if (null != tempwizardOption)
                    {
                        XmlNode childnode = nodeIn.AppendChild(doc.CreateElement(XMLWizardOptionChoice));
                        if (null != childnode)
                            SaveWizardOptionContent(doc, childnode, tempwizardOption);
                    }
                }
            }
        }

        /// <summary>
        /// SetNamedItem replaces any attribute of the same name, so saving twice onto the same
        /// element does not create duplicates.
        /// </summary>
        private static void SaveWizardOptionContent(System.Xml.XmlDocument doc, System.Xml.XmlNode node, aaWizardOption wizardOption)
        {
            if (null == doc || null == node)
                return;

            XmlElement element = node as XmlElement;

            XmlAttribute attribute = doc.CreateAttribute(XMLWizardOptionName);
            attribute.Value = wizardOption.Name;
            element.Attributes.SetNamedItem(attribute);

            attribute = doc.CreateAttribute(XMLWizardOptionRule);
            // The rule is written as its current text, which is empty when no expression is
            // stored.
            attribute.Value = wizardOption.WizardExpressionString;
            element.Attributes.SetNamedItem(attribute);

            // Only groups and options get Description and DefaultValue, so Choice elements carry
            // only Name and Rule.
            if (wizardOption.wizardOptionType == NodeType.ChoiceGroup || wizardOption.wizardOptionType == NodeType.Option)
            {
                attribute = doc.CreateAttribute(XMLWizardOptionDescription);
                attribute.Value = wizardOption.wizardDescription;
                element.Attributes.SetNamedItem(attribute);

                attribute = doc.CreateAttribute(XMLWizardOptionDefaultValue);
                if (wizardOption.wizardOptionType == NodeType.ChoiceGroup)
                {
                    if (wizardOption.HasChildNodes)
                    {
                        // The getter may pick the first child here if the stored id is unset or
                        // stale; a group without children gets an empty DefaultValue.
                        attribute.Value = wizardOption.DefaultValueForChoiceGroup.Name;
                    }
                }
                else
                {
                    // Writes "True" or "False", the text that bool.TryParse reads back in
                    // LoadWizardOptionContent.
                    attribute.Value = wizardOption.DefaultValueForOption.ToString();
                }
                element.Attributes.SetNamedItem(attribute);
            }
        }

        /// <summary>
        /// Walks the list and recursively every child list, assigning each pending rule through the
        /// WizardExpressionString setter with notifications suspended. A rule that fails validation
        /// is logged and skipped, so the remaining options are still processed.
        /// </summary>
        public static void ApplyWizardOptionsRule(List<aaWizardOption> wizardOptionList)
        {
            if (null == wizardOptionList)
                return;

            for (int optionCount = wizardOptionList.Count, index = 0; index < optionCount; index++)
            {
                aaWizardOption tempwizardOption = wizardOptionList[index];
                if (tempwizardOption != null)
                {
                    // Cleared per option so that messages from one rule are not added to the next
                    // one's error text.
                    InvalidExpressionMessage = string.Empty;
                    string tempExpression = tempwizardOption.TempExpressionString;
                    if (!string.IsNullOrEmpty(tempExpression))
                    {
                        // Notifications are suspended so that applying loaded rules raises no
                        // PropertyChanged events; OnWizardOptionChange is still called.
                        tempwizardOption.suspendPropertyChangeEvents = true;
                        try
                        {
                            tempwizardOption.WizardExpressionString = tempExpression;
                        }
                        catch (System.Exception exp)
                        {
                            Logger.LogWarning(String.Format(CultureInfo.CurrentCulture, "[{0}] [{1}]: {2}", tempwizardOption.wizardOptionManager.SymbolName, tempwizardOption.HierarchicalName, exp.Message));
                        }
                        tempwizardOption.suspendPropertyChangeEvents = false;
                    }

                    ApplyWizardOptionsRule(tempwizardOption.childNodes);
                }
            }
        }

        /// <summary>
        /// The name goes through the Name setter with notifications suspended, so it is validated
        /// and registered in the map. The description is assigned directly, and the rule is only
        /// stored for later.
        /// </summary>
        private static void LoadWizardOptionContent(XmlNode node, aaWizardOption wizardOption)
        {
            if (null == node || null == wizardOption)
                return;

            XmlNode attributeNode = node.Attributes.GetNamedItem(XMLWizardOptionName);
            if (null != attributeNode)
            {
                wizardOption.suspendPropertyChangeEvents = true;
                wizardOption.Name = attributeNode.Value;
                wizardOption.suspendPropertyChangeEvents = false;
            }

            attributeNode = node.Attributes.GetNamedItem(XMLWizardOptionDescription);
            if (null != attributeNode)
            {
                wizardOption.wizardDescription = attributeNode.Value;
            }

            attributeNode = node.Attributes.GetNamedItem(XMLWizardOptionRule);
            if (null != attributeNode)
            {
                wizardOption.TempExpressionString = attributeNode.Value;
            }

            attributeNode = node.Attributes.GetNamedItem(XMLWizardOptionDefaultValue);
            // Only an Option parses DefaultValue here; a group's DefaultValue is handled by the
            // caller.
            if (null != attributeNode && wizardOption.wizardOptionType == NodeType.Option)
            {
                bool tempValue = false;
                bool successfullyParsed = bool.TryParse(attributeNode.Value, out tempValue);
                // Text that does not parse, such as "yes", is logged, and the option keeps its
                // current default.
                if (!successfullyParsed)
                {
                    string strError = String.Format(CultureInfo.CurrentCulture, ElleLix.Visualization.WizardOptions.Properties.Resources.INVALID_WIZARDOPTION_DEFAULTVALUE, attributeNode.Value);
                    Logger.LogWarning(String.Format(CultureInfo.CurrentCulture, "[{0}] [{1}]: {2}", wizardOption.wizardOptionManager.SymbolName, wizardOption.HierarchicalName, strError));
                    return;
                }
                // true becomes 1 and false becomes 0, the same values used by
                // DefaultValueForOption.
                wizardOption.selectedChoiceId = tempValue ? 1 : 0;
            }
        }

        #region Load & Save Binary

        /// <summary>
        /// Loads a aaWizardOption from a specific binary stream using version as a filter
        /// to calling the correct data reading methods.
        /// </summary>
        /// <param name="reader">binary stream to use for reading (BinaryReader object)</param>
        /// <param name="version">Version</param>
        public virtual void Load(BinaryReader reader, int version)
        {
            // Versions 211 and above include the description, 208 to 210 omit it, and anything
            // older uses the reduced layout. Children are read recursively with the same version.
            if (version >= 211)
            {
                LoadLatestVersion(reader, version);
            }
            else if (version >= 208)
            {
                LoadVersion208(reader, version);
            }
            else
            {
                LoadVersion207(reader, version);
            }
        }

        /// <summary>
        /// Loads a aaWizardOption from a specific binary stream 
        /// </summary>
        /// <param name="reader">BinaryReader to read wizardOption data from</param>
        /// <param name="version">Version</param>
        private void LoadLatestVersion(BinaryReader reader, int version)
        {
            // The field order must match Save(BinaryWriter) exactly: name, description, id,
            // default, expression id, type byte, reference count and ids, then child count and
            // children.
            this.wizardOptionName = reader.ReadString();
            this.wizardDescription = reader.ReadString();
            this.optionId = reader.ReadInt32();
            this.selectedChoiceId = reader.ReadInt32();
            this.wizardExpressionId = reader.ReadInt32();
            this.wizardOptionType = (NodeType)reader.ReadByte();

            // Appends to the existing list, which the manager constructor created; a negative
            // count reads no entries.
            int refExpressionCount = reader.ReadInt32();
            for (int i = 0; i < refExpressionCount; i++)
            {
                this.referenceExpressionList.Add(reader.ReadInt32());
            }

            aaWizardOption wizardMember = null;
            int childCount = reader.ReadInt32();
            if (childCount > 0)
            {
                childNodes = new List<aaWizardOption>();
                for (int childCounter = 0; childCounter < childCount; childCounter++)
                {
                    // Each child first takes a new LastId value from the constructor, and Load
                    // then replaces it with the stored id. Names are assigned directly, so no
                    // validation or map registration happens except below.
                    wizardMember = new aaWizardOption(this.wizardOptionManager);
                    wizardMember.WizardExpressionManager = this.wizardExpressionManager;
                    wizardMember.Load(reader, version);
                    // The parent is assigned after loading so that the HierarchicalName used for
                    // the map key includes the group name.
                    wizardMember.Parent = this;
                    childNodes.Add(wizardMember);

                    if (!wizardOptionManager.WizardOptionMap.ContainsKey(wizardMember.HierarchicalName))
                        wizardOptionManager.WizardOptionMap.Add(wizardMember.HierarchicalName, wizardMember);
                }
            }
        }

        /// <summary>
        /// Loads a aaWizardOption from a specific binary stream for version 208
        /// </summary>
        /// <param name="reader">BinaryReader to read wizardOption data from</param>
        /// <param name="version">Version</param>
        private void LoadVersion208(BinaryReader reader, int version)
        {
            // Same layout as the latest version without the description field.
            this.wizardOptionName = reader.ReadString();
            this.optionId = reader.ReadInt32();
            this.selectedChoiceId = reader.ReadInt32();
            this.wizardExpressionId = reader.ReadInt32();
            this.wizardOptionType = (NodeType)reader.ReadByte();

            int refExpressionCount = reader.ReadInt32();
            for (int i = 0; i < refExpressionCount; i++)
            {
                this.referenceExpressionList.Add(reader.ReadInt32());
            }

            aaWizardOption wizardMember = null;
            int childCount = reader.ReadInt32();
            if (childCount > 0)
            {
                childNodes = new List<aaWizardOption>();
                for (int childCounter = 0; childCounter < childCount; childCounter++)
                {
                    wizardMember = new aaWizardOption(this.wizardOptionManager);
                    wizardMember.WizardExpressionManager = this.wizardExpressionManager;
                    wizardMember.Load(reader, version);
                    wizardMember.Parent = this;
                    childNodes.Add(wizardMember);

                    if (!wizardOptionManager.WizardOptionMap.ContainsKey(wizardMember.HierarchicalName))
                        wizardOptionManager.WizardOptionMap.Add(wizardMember.HierarchicalName, wizardMember);
                }
            }
        }

        /// <summary>
        /// Loads a aaWizardOption from a specific binary stream for version 207
        /// </summary>
        /// <param name="reader">BinaryReader to read wizardOption data from</param>
        /// <param name="version">Version</param>
        private void LoadVersion207(BinaryReader reader, int version)
        {
            // Reads only the name, expression id, type and children; the id and default value keep
            // their constructor values.
            this.wizardOptionName = reader.ReadString();
            this.wizardExpressionId = reader.ReadInt32();
            this.wizardOptionType = (NodeType)reader.ReadByte();

            aaWizardOption wizardMember = null;
            int childCount = reader.ReadInt32();
            if (childCount > 0)
            {
                childNodes = new List<aaWizardOption>();
                for (int childCounter = 0; childCounter < childCount; childCounter++)
                {
                    wizardMember = new aaWizardOption(this.WizardOptionManager);
                    wizardMember.WizardExpressionManager = this.wizardExpressionManager;
                    wizardMember.Load(reader, version);
                    childNodes.Add(wizardMember);
                    if (!wizardOptionManager.WizardOptionMap.ContainsKey(wizardMember.HierarchicalName))
                        wizardOptionManager.WizardOptionMap.Add(wizardMember.HierarchicalName, wizardMember);
                }
            }
        }


        /// <summary>
        /// Saves a aaWizardOption to a specific binary stream
        /// </summary>
        /// <param name="writer">BinaryWriter to write wizardOption data to</param>
        public virtual void Save(BinaryWriter writer)
        {
            // Always writes the latest layout, including the description, whatever version the
            // data was read from.
            if (writer == null)
                return;

            writer.Write(this.wizardOptionName);
            writer.Write(this.wizardDescription);
            writer.Write(this.optionId);
            writer.Write(this.selectedChoiceId);
            writer.Write(this.wizardExpressionId);
            writer.Write((byte)this.wizardOptionType);

            int refExpressionCount = this.referenceExpressionList.Count;
            writer.Write(refExpressionCount);
            for (int i = 0; i < refExpressionCount; i++)
            {
                writer.Write(this.referenceExpressionList[i]);
            }
            
            if (HasChildNodes)
            {
                writer.Write(this.childNodes.Count);
                // The child count is written here, followed by the children's records in the same
                // field order as this option's own record.
                this.SaveChildOptions(writer, this);
            }
            else
            {
                writer.Write(0);
            }
        }

        private void SaveChildOptions(BinaryWriter writer, aaWizardOption parentOption)
        {
            // Recurses through SaveChildOptions, so each nested record is followed by its own
            // child count and children, as Load reads them back.
            foreach (aaWizardOption option in parentOption.ChildNodes)
            {
                if (null != option)
                {
                    writer.Write(option.Name);
                    writer.Write(option.wizardDescription);
                    writer.Write(option.OptionId);
                    writer.Write(option.selectedChoiceId);
                    writer.Write(option.WizardOptionExpressionId);
                    writer.Write((byte)option.Type);

                    int refExpressionCount = option.referenceExpressionList.Count;
                    writer.Write(refExpressionCount);
                    for (int i = 0; i < refExpressionCount; i++)
                    {
                        writer.Write(option.referenceExpressionList[i]);
                    }

                    if (option.ChildNodes != null && option.ChildNodes.Count > 0)
                    {
                        writer.Write(option.ChildNodes.Count);
                        SaveChildOptions(writer, option);
                        // The child count and children are already written, so the terminating 0
                        // is skipped.
                        continue;
                    }
                    writer.Write(0);
                }
            }
        }
        #endregion Load & Save Binary

        /// <summary>
        /// Replaces the rule keywords with a standard string which is appended to Option Name.
        /// </summary>
        public void RenameOptionsWithRuleKeyWords()
        {
            // A name that matches a reserved rule keyword, compared in upper case, gets a suffix
            // from the resources. The rename goes through the Name setter, so the map and
            // referencing expressions are updated too.
            string optionName = this.Name;
            string oldHierarchicalName = this.HierarchicalName;
            if (ExpressionReservedKeys.ReservedKeys.ContainsKey(optionName.ToUpper(CultureInfo.InvariantCulture)))
            {
                optionName = optionName + ElleLix.Visualization.WizardOptions.Properties.Resources.WizardOption_Name_Invalid;
                this.Name = optionName;
                // The warning logs the old and new hierarchical names.
                Logger.LogWarning(String.Format(CultureInfo.InvariantCulture, ElleLix.Visualization.WizardOptions.Properties.Resources.WizardOption_InvalidName_RuleKeyword, oldHierarchicalName, this.HierarchicalName));
            }

            if (ChildNodes != null)
            {
                // Children are processed after their parent, so their hierarchical names already
                // reflect any rename of the group.
                for (int childCount = childNodes.Count, index = 0; index < childCount; index++)
                {

                    aaWizardOption child = ChildNodes[index];
                    child.RenameOptionsWithRuleKeyWords();
                }
            }
        }

        #region Expressionvalidation

        /// <summary>
        /// A null or empty expression is valid and registers nothing. Otherwise the tokens are
        /// checked through the validator, the converted text is test-compiled, and on success the
        /// expression id is recorded on every referenced option.
        /// </summary>
        public static bool IsValidExpression(string expressionString, int expressionId, aaWizardExpressionList wizardExpressionManager, aaWizardOptionList optionManager, ITokenValidator tokenValidator)
        {
            bool isValid = true;
            if (!string.IsNullOrEmpty(expressionString))
            {
                try
                {
                    aaWizardExpressionCompiler compiler = new aaWizardExpressionCompiler(tokenValidator);
                    // A null converter is passed, so the output is used only to detect rejected
                    // tokens and to test syntax.
                    string compiledExpression = compiler.GetCompiledString(expressionString, null);
                    string falseReturns = "false";

                    //for handling invalid tokens
                    if (!string.IsNullOrEmpty(compiledExpression) && compiledExpression.Contains(falseReturns))
                    {
                        isValid = false;
                        throw new ArgumentException(InvalidExpressionMessage);
                    }
                    // ValidateExpressionString throws on any compile error, so reaching the next
                    // line means the syntax was accepted.
                    isValid = ValidateExpressionString(compiledExpression);
                    if (isValid)
                        UpdateNotificationList(compiler.OptionNamesList, expressionId, wizardExpressionManager, optionManager);
                }
                catch (System.Exception e)
                {
                    isValid = false;
                    // Any failure is rethrown as a plain Exception carrying only the original
                    // message.
                    throw new System.Exception(e.Message);
                }
                finally
                {
                    // Runs after the message has already been copied into any exception, so the
                    // next validation starts empty.
                    aaWizardOption.InvalidExpressionMessage = string.Empty;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Recompiles the old rule to recover its referenced names. It then removes this expression
        /// id from each of them and from each name's group part, the text before the first dot.
        /// </summary>
        public static void ClearNotificationList(string oldExpressionString, int wizardOptionExpressionId, aaWizardExpressionList wizardExpressionManager, aaWizardOptionList wizardOptionManager, ITokenValidator tokenvalidator)
        {
            if (string.IsNullOrEmpty(oldExpressionString))
                return;
            aaWizardExpressionCompiler compiler = new aaWizardExpressionCompiler(tokenvalidator);
            compiler.GetCompiledString(oldExpressionString, null);
            List<string> referenceNames = compiler.OptionNamesList;
            foreach (string reference in referenceNames)
            {
                ClearWizardOptionReferenceList(wizardOptionExpressionId, wizardExpressionManager, wizardOptionManager, reference);
                // For "Color.Red" the group "Color" is also cleared, matching what
                // UpdateNotificationList added.
                int dotIndex = reference.IndexOf('.');
                if (dotIndex >= 0)
                {
                    string groupName = string.Empty;
                    groupName = reference.Substring(0, dotIndex);
                    if (!string.IsNullOrEmpty(groupName))
                    {
                        ClearWizardOptionReferenceList(wizardOptionExpressionId, wizardExpressionManager, wizardOptionManager, groupName);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a display list of at most 10 entries, one per line as "Options - name" or "Layers
        /// - text". For example, 13 references give 10 lines followed by "and 3 more references.".
        /// </summary>
        public string BuildOptionReferencesString()
        {
            const int maxDisplayCount = 10;
            string optionReferencesString = string.Empty;
            if (null != referenceExpressionList && referenceExpressionList.Count > 0)
            {
                ArrayList optionLayerList = RetrieveOptionReferences();
                if (optionLayerList != null && optionLayerList.Count > 0)
                {
                    for (int i = 0; i < Math.Min(optionLayerList.Count, maxDisplayCount); i++)
                    {
                        aaWizardOption option = optionLayerList[i] as aaWizardOption;
                        if (null != option)
                            optionReferencesString += String.Format(CultureInfo.CurrentCulture, "Options - " + option.HierarchicalName + "\n");
                        else if (null != optionLayerList[i])
                            optionReferencesString += String.Format(CultureInfo.CurrentCulture, "Layers - " + optionLayerList[i].ToString() + "\n");
                    }
                    if (optionLayerList.Count > maxDisplayCount)
                        optionReferencesString += String.Format(CultureInfo.CurrentCulture, "and {0} more references.", optionLayerList.Count - maxDisplayCount);
                }
            }
            return optionReferencesString;
        }

        /// <summary>
        /// Collects top-level options and their direct children, other than this one, whose own
        /// rule id appears in this option's reference list, meaning rules that mention this option.
        /// It then adds any extra entries the manager supplies through OnOptionReferences.
        /// </summary>
        public ArrayList RetrieveOptionReferences()
        {
            // An empty reference list returns null rather than an empty list.
            if (null != referenceExpressionList && referenceExpressionList.Count == 0)
                return null;

            ArrayList result = new ArrayList();
            foreach (aaWizardOption option in this.wizardOptionManager)
            {
                if (null != option && !option.Equals(this))
                {
                    if (referenceExpressionList.Contains(option.wizardExpressionId))
                        result.Add(option);
                    if (null != option.childNodes)
                    {
                        foreach (aaWizardOption childNode in option.childNodes)
                        {
                            if (null != childNode && !childNode.Equals(this) && referenceExpressionList.Contains(childNode.wizardExpressionId))
                                result.Add(childNode);
                        }
                    }
                }
            }
            WizardOptionEventArgs args = new WizardOptionEventArgs(this.Name, WizardOptionCommon.OptionNameState.None, true);
            this.WizardOptionManager.OnOptionReferences(this, args);
            if (args.OptionReferences != null && args.OptionReferences.Count > 0)
            {
                result.AddRange(args.OptionReferences);
                args.OptionReferences.Clear();
            }

            return result;
        }

        /// <summary>
        /// Mirror of ClearNotificationList. A rule mentioning "Color.Red" records its id on both
        /// "Color.Red" and "Color". List.Add keeps repeats, so a name referenced twice gets two
        /// entries.
        /// </summary>
        internal static void UpdateNotificationList(List<string> referenceNames, int wizardOptionExpressionID, aaWizardExpressionList wizardExpressionList, aaWizardOptionList wizardOptionList)
        {
            foreach (string reference in referenceNames)
            {
                UpdateWizardOptionReferenceList(wizardOptionExpressionID, wizardExpressionList, wizardOptionList, reference);
                int dotIndex = reference.IndexOf('.');
                if (dotIndex >= 0)
                {
                    string groupName = string.Empty;
                    groupName = reference.Substring(0, dotIndex);
                    if (!string.IsNullOrEmpty(groupName))
                    {
                        UpdateWizardOptionReferenceList(wizardOptionExpressionID, wizardExpressionList, wizardOptionList, groupName);
                    }
                }

            }
        }


        private static void UpdateWizardOptionReferenceList(int wizardOptionExpressionID, aaWizardExpressionList wizardExpressionList, aaWizardOptionList wizardOptionManager, string optionName)
        {
            // The name comes from a validated rule, so it is expected to be present in the map.
            aaWizardOption referenceOption = wizardOptionManager.WizardOptionMap[optionName];
            if (wizardOptionExpressionID != -1)
            {
                referenceOption.referenceExpressionList.Add(wizardOptionExpressionID);
            }
            else
            {
                // A rule not stored yet is recorded under the expression list's current count, the
                // id the setter assigns next.
                referenceOption.referenceExpressionList.Add(wizardExpressionList.Count);
            }
        }

        private static void ClearWizardOptionReferenceList(int wizardOptionExpressionID, aaWizardExpressionList wizardExpressionList, aaWizardOptionList wizardOptionList, string optionName)
        {
            aaWizardOption referenceOption = wizardOptionList.WizardOptionMap[optionName];
            if (wizardOptionExpressionID != -1)
            {
                referenceOption.referenceExpressionList.Remove(wizardOptionExpressionID);
            }
            else
            {
                // Uses the same rule as UpdateWizardOptionReferenceList, so an unsaved rule is
                // removed under the current count.
                referenceOption.referenceExpressionList.Remove(wizardExpressionList.Count);
            }
        }

        /// <summary>
        /// Never returns false; every violation throws an ArgumentException with a resource
        /// message. A name must be non-empty, at most 373 characters and not a reserved keyword. It
        /// may contain only letters, digits, '_', '$' and '#', with at least one letter.
        /// </summary>
        private static bool IsValidName(string name)
        {
            string strError = string.Empty;

            if (name == null || name.Length == 0)
            {
                strError = ElleLix.Visualization.WizardOptions.Properties.Resources.WizardOption_InvalidNameCanNotBlank;
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, strError, name));
            }

            const int MAX_NAME_LENGTH = 373;   // Maximum length of an option name

            if (name.Length > MAX_NAME_LENGTH)
            {
                strError = ElleLix.Visualization.WizardOptions.Properties.Resources.WizardOption_InvalidNameLong;
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, strError, name));
            }

            // Keywords are compared in invariant upper case, so "true" and "TRUE" are treated
            // alike.
            if (ExpressionReservedKeys.ReservedKeys.ContainsKey(name.ToUpper(CultureInfo.InvariantCulture)))
            {
                strError = ElleLix.Visualization.WizardOptions.Properties.Resources.WizardOption_InvalidNameExpressionKeyWord;
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, strError, name));
            }

            bool letterFound = false;
            for (int i = 0; i < name.Length; i++)
            {
                if (!letterFound)
                {
                    if (char.IsLetter(name, i))
                        letterFound = true;
                }
                // Allow letters, digits, '_', '$' and '#'
                if (!(char.IsLetterOrDigit(name, i) || name[i] == '_' || name[i] == '$' || name[i] == '#'))
                {
                    strError = ElleLix.Visualization.WizardOptions.Properties.Resources.WizardOption_InvalidName;
                    throw new ArgumentException(String.Format(CultureInfo.CurrentUICulture, strError, name));
                }
            }
            // For example, "_1" and "#9" fail here, while "#1a" passes.
            if (!letterFound)
            {
                // The name must contain at least one letter.
                strError = ElleLix.Visualization.WizardOptions.Properties.Resources.WizardOption_InvalidNameAtLestOneLetter;
                throw new ArgumentException(String.Format(CultureInfo.CurrentUICulture, strError, name));
            }
            return true;
        }

        /// <summary>
        /// Wraps the text as the body of "return (...)" in a static bool method and compiles it in
        /// memory against System.dll and System.Core.dll, using the compiler version held in the
        /// resources. Any compile error throws, so the text must be a valid boolean expression that
        /// uses no undefined names.
        /// </summary>
        private static bool ValidateExpressionString(string expressionText)
        {
            Dictionary<String, String> options = new Dictionary<string, string>();
            options.Add("CompilerVersion", Resources.CompilerVersion);
            using (CSharpCodeProvider codeProvider = new CSharpCodeProvider(options))
            {
                CompilerParameters parameters = new CompilerParameters();
                parameters.GenerateInMemory = true;
                parameters.GenerateExecutable = false;
                parameters.ReferencedAssemblies.Add("System.dll");
                parameters.ReferencedAssemblies.Add("System.Core.dll");
                StringBuilder sources = new StringBuilder();
                sources.Append(@"using System;
                            using System.Linq;
                            using System.Linq.Expressions;
 
                    class foo
                    {
                        public static bool IsValid()
                        {
                            return (");
                // The expression is inserted without changes between the opening "return (" and
                // the closing ");".
                sources.Append(expressionText);
                sources.Append(@");
                        }


                    }");
                CompilerResults results = codeProvider.CompileAssemblyFromSource(parameters, new string[] { sources.ToString() });
                if (results.Errors.Count != 0)
                {
                    throw new Exception("Invalid expression syntax");
                }
            }
            return true;
        }

        #endregion

        [ExcludeFromCodeCoverage()]
        public void Invalidate()
        {
            this.IsSelected = false;
        }

        /// <summary>
        /// Runs once for each referencing expression id. A group's references are its choices, so
        /// "Old.child" is replaced by "New.child" for every child; for example, Color renamed to
        /// Shade turns "Color.Red" into "Shade.Red". A leaf has its old hierarchical name replaced
        /// directly.
        /// </summary>
        internal void UpdateExpressionList(List<int> list, string previousHeirarchalName, string newHeirarchalName)
        {
            string splitter = ".";
            foreach (int expressionId in list)
            {
                if (this.HasChildNodes)
                {
                    for (int childCount = this.childNodes.Count, index = 0; index < childCount; index++)
                    {
                        string previousString = previousHeirarchalName + splitter + this.childNodes[index].Name;
                        string newString = newHeirarchalName + splitter + this.childNodes[index].Name;
                        this.WizardExpressionManager[expressionId].UpdateExpression(previousString, newString);
                    }
                }
                else
                {
                    this.WizardExpressionManager[expressionId].UpdateExpression(previousHeirarchalName, newHeirarchalName);
                }
            }
        }

        /// <summary>
        /// An empty or whitespace rule compiles to "true". Otherwise the rule is converted with
        /// this option as token validator, which routes names through ConvertToken. An empty result
        /// also falls back to "true".
        /// </summary>
        internal string GetCompiledExpressionString(InternalNameConverter nameConverter)
        {
            string outExp = this.WizardExpressionString;
            if (string.IsNullOrWhiteSpace(outExp))
                return "true";
            aaWizardExpressionCompiler compiler = new aaWizardExpressionCompiler(this);
            outExp = compiler.GetCompiledString(outExp, nameConverter);
            if (string.IsNullOrWhiteSpace(outExp))
                return "true";
            return outExp;
        }

        /// <summary>
        /// Re-keys each child under the given group name. For example, a group renamed from Color
        /// to Shade moves "Color.Red" to "Shade.Red".
        /// </summary>
        private void UpdateChildWizardOptionMap(string localHeiraricalName)
        {
            if (this.HasChildNodes)
            {
                for (int childCount = ChildNodes.Count, index = 0; index < childCount; index++)
                {
                    aaWizardOption oneWizardOption = ChildNodes[index];
                    string childHierachialName = localHeiraricalName + "." + oneWizardOption.Name;
                    WizardOptionManager.WizardOptionMap.Remove(oneWizardOption.HierarchicalName);
                    WizardOptionManager.WizardOptionMap.Add(childHierachialName, oneWizardOption);
                }
            }
        }

    }
}
