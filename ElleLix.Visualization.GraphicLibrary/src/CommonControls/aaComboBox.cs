/*
 * Wraps a Windows Forms combo box as a graphic element. Property getters read the live ComboBox
 * when one exists and fall back to cached fields otherwise. Setters validate the value, notify the
 * container in design mode, then copy the accepted value back into the cache. Item operations go
 * through the element's default aaComboBoxAnimation, and UpdateItems rebuilds the control's list
 * from that animation's SortedItems. Initialize wires either runtime value events (selection and
 * text changes that feed Value and ValueChanged) or design-time list and animation-state events,
 * and Uninitialize removes the same set; settings persist in a binary layout and as XML
 * attributes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    /// <summary>
    /// Combo box graphic element. It is also the target that receives item arrays through
    /// UpdateItems, and it answers IsInputKey for key filtering.
    /// </summary>
    public class aaComboBox : aaCommonControl, ElleLix.Visualization.GraphicLibrary.CommonControls.IaaItemListControl, ElleLix.Visualization.GraphicLibrary.CommonControls.IKeyFilter
    {
        /// <summary>
        /// Default combo box animation, looked up from Animations by RequiredAnimation. Item
        /// operations go through it, and its AnimationDataType decides whether DropDownType and
        /// MaxLength may change. It is assigned by Initialize, SetupValueChangedEvent and
        /// SetupListChangeEvent.
        /// </summary>
        private aaComboBoxAnimation m_animationDefault;

        /// <summary>
        /// Cached copies of the control settings. Getters return them only when no control exists.
        /// Setters and loaders refresh them from the control after each change, so they keep loaded
        /// values until a control is there to receive them.
        /// </summary>
        private ComboBoxStyle m_dropDownStyle;
        private bool m_integralHeight;
        private int m_dropDownWidth;
        private double m_dropDownWidthRatio;
        private int m_maxDropDownItems;
        private int m_maxLength;

        /// <summary>
        /// Size taken from the base rectangle on a first binary load and pushed onto the control
        /// again when it is recreated; m_width is also the divisor for m_dropDownWidthRatio.
        /// </summary>
        private int m_width;
        private int m_height;

        /// <summary>
        /// Value exposed through the Value property; written by the Value setter and by the runtime
        /// selection and text handlers.
        /// </summary>
        private object m_objValue = null;

        /// <summary>
        /// Opaque white; at runtime, owner drawing is skipped when the element's primary fill color
        /// equals it.
        /// </summary>
        private Color whiteColor = Color.FromArgb(255, 255, 255, 255);

        /// <summary>
        /// Attribute names for XML persistence. All but MaxChars also equal the property names that
        /// GetCurrentProperties looks up, so renaming either side breaks that lookup.
        /// </summary>
        const string m_xmlAttr_DropDownType = "DropDownType";
        const string m_xmlAttr_IntegralHeight = "IntegralHeight";
        const string m_xmlAttr_DropDownWidth = "DropDownWidth";
        const string m_xmlAttr_MaxDropDownItems = "MaxDropDownItems";
        const string m_xmlAttr_MaxChars = "MaxChars";

 
        /// <summary>
        /// Only sets the element type tag; the Windows control itself comes from CreateControl.
        /// </summary>
        internal aaComboBox() : base()
        {
            this.m_type = aaGraphicElementType.ComboBox;
        }

        /// <summary>
        /// Drops the animation reference before base disposal. Event handlers are detached in
        /// Uninitialize, not here.
        /// </summary>
        public override void Dispose()
        {
            this.m_animationDefault = null;

            base.Dispose();
        }

        /// <summary>
        /// Drop-down style. The setter does nothing when the animation carries enum data, when no
        /// control exists, or when the style is unchanged. Otherwise, in design mode it first
        /// passes the new and then the old value to the container, and only then applies the
        /// change.
        /// </summary>
        [aaLocalizedCategory("Category.Appearance")]
        [aaLocalizedDescription("ComboBox.DropDownType")]
        [DefaultValue(ComboBoxStyle.DropDownList)]
        [RefreshProperties(RefreshProperties.All)]
        public ComboBoxStyle DropDownType
        {
            get
            {
                if (this.m_control == null)
                    return this.m_dropDownStyle;

                return (this.m_control as ComboBox).DropDownStyle;
            }
            set
            {
                if ((this.m_animationDefault != null) &&
                    (this.m_animationDefault.AnimationDataType == aaAnimationDataType.Enum))
                {
                    return;
                }

                ComboBox comboBox = this.m_control as ComboBox;

                if (comboBox != null && comboBox.DropDownStyle != value)
                {
                     if (this.m_container != null && this.m_container.DesignMode == aaDesignMode.Design)
                        m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.DropDownType, value, comboBox.DropDownStyle);

                    ComboBoxStyle oldStyle = comboBox.DropDownStyle;
                    comboBox.DropDownStyle = value; 
                    // Read back from the control, so the cache holds what the control actually
                    // accepted.
                    this.m_dropDownStyle = comboBox.DropDownStyle;

                    // GetCurrentProperties decides read-only flags by whether the style is Simple,
                    // so cached descriptors must be rebuilt whenever Simple is entered or left.
                    if ((oldStyle == ComboBoxStyle.Simple) || (value == ComboBoxStyle.Simple))
                        ClearPropertyDescriptorsCache();

                    // A Simple box with zero height would show nothing, so it takes the control's
                    // PreferredHeight.
                    if ((value == ComboBoxStyle.Simple) && (m_control.Height == 0))
                        m_control.Height = (m_control as System.Windows.Forms.ComboBox).PreferredHeight;

                    // Non-Simple styles always have IntegralHeight switched off, the same rule
                    // LoadControlProperties applies to loaded data.
                    if (value == ComboBoxStyle.DropDown || value == ComboBoxStyle.DropDownList)
                        (m_control as ComboBox).IntegralHeight = false;

                    OnPropsChanged();
                }
            }
        }

        /// <summary>
        /// Width of the drop-down portion. The setter ignores values of zero or below, unchanged
        /// values, and any value while no control exists. Unlike the other setters it does not call
        /// OnPropsChanged.
        /// </summary>
        [aaLocalizedCategory("Category.Appearance")]
        [aaLocalizedDescription("ComboBox.DropDownWidth")]
        public int DropDownWidth
        {
            get
            {
                if (this.m_control == null)
                    return this.m_dropDownWidth;

                return (this.m_control as ComboBox).DropDownWidth;
            }
            set
            {
                ComboBox comboBox = this.m_control as ComboBox;

                if (comboBox != null && value > 0 && comboBox.DropDownWidth != value)
                {
                    if (this.m_container != null && this.m_container.DesignMode == aaDesignMode.Design)
                        m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.DropDownWidth, value, comboBox.DropDownWidth);

                    comboBox.DropDownWidth = value;
                    this.m_dropDownWidth = comboBox.DropDownWidth;
                }
            }
        }

        /// <summary>
        /// Maximum number of visible drop-down rows. The setter accepts only 1 to 100: 8 is
        /// applied, while 0 or 150 are dropped without any message.
        /// </summary>
        [aaLocalizedCategory("Category.Appearance")]
        [aaLocalizedDescription("ComboBox.MaxDropDownItems")]
        [DefaultValue(8)]
        public int MaxDropDownItems
        {
            get
            {
                if (this.m_control == null)
                    return this.m_maxDropDownItems;

                return (this.m_control as ComboBox).MaxDropDownItems;
            }
            set
            {
                ComboBox comboBox = this.m_control as ComboBox;

                if (comboBox != null && value > 0 && value <= 100 && comboBox.MaxDropDownItems != value)
                {
                    if (this.m_container != null && this.m_container.DesignMode == aaDesignMode.Design)
                        m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.MaxDropDownItems, value, comboBox.MaxDropDownItems);

                    comboBox.MaxDropDownItems = value;
                    this.m_maxDropDownItems = comboBox.MaxDropDownItems;

                    OnPropsChanged();
                }
            }
        }

        /// <summary>
        /// Whether the list height snaps to whole items. The setter returns early on an unchanged
        /// value, so the design-mode notification and OnPropsChanged fire only on a real change.
        /// </summary>
        [aaLocalizedCategory("Category.Appearance")]
        [aaLocalizedDescription("ComboBox.IntegralHeight")]
        [DefaultValue(true)]
        public bool IntegralHeight
        {
            get
            {
                if (this.m_control == null)
                    return this.m_integralHeight;

                return (this.m_control as ComboBox).IntegralHeight;
            }
            set
            {
                ComboBox comboBox = this.m_control as ComboBox;

                if (comboBox != null)
                {
                    bool oldValue = comboBox.IntegralHeight;
                    if (value == oldValue)
                        return;

                    if (this.m_container != null && this.m_container.DesignMode == aaDesignMode.Design)
                        m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.IntegralHeight, value, oldValue);

                    comboBox.IntegralHeight = value;
                    this.m_integralHeight = comboBox.IntegralHeight;

                    OnPropsChanged();
                }
            }
        }

        /// <summary>
        /// Maximum number of characters typed into the edit portion; WinForms treats 0 as no limit.
        /// It is hidden from the property grid and, like DropDownType, cannot be set while the
        /// animation carries enum data.
        /// </summary>
        [Browsable(false)]
        public int MaxLength
        {
            get
            {
                if (this.m_control == null)
                    return this.m_maxLength;

                return (this.m_control as ComboBox).MaxLength;
            }
            set
            {
                if ((this.m_animationDefault != null) &&
                    (this.m_animationDefault.AnimationDataType == aaAnimationDataType.Enum))
                {
                    return;
                }
 
                ComboBox comboBox = this.m_control as ComboBox;

                if (comboBox != null)
                {
                    int oldValue = comboBox.MaxLength;
                    if (value == oldValue)
                        return;

                    if (this.m_container != null && this.m_container.DesignMode == aaDesignMode.Design)
                        m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.MaxLength, value, oldValue);

                    comboBox.MaxLength = value;
                    this.m_maxLength = comboBox.MaxLength;

                    OnPropsChanged();
                }
            }
        }

        // IaaItemListControl
        [Browsable(false)]
        [ElleLix.Visualization.GraphicLibrary.aaRuntimeProperty(true)]
        [aaLocalizedDescription("GraphicElement.ListBox.SelectedIndexDescription")]
        public int SelectedIndex
        {
            // Reports -1 whenever nothing is selected, checked through SelectedItem rather than
            // SelectedIndex, and also when no control exists.
            get
            {
                if (this.m_control == null || (this.m_control as ComboBox).SelectedItem == null)
                    return -1;

                return (this.m_control as ComboBox).SelectedIndex;
            }
            set
            {
                // An out-of-range index makes the ComboBox throw. The error is logged as a warning
                // that includes the item count instead of propagating; for example, setting 5 on a
                // three-item list logs Number of items=3.
                try
                {
                    if (this.m_control != null)
                        (this.m_control as ComboBox).SelectedIndex = value;
                }
                catch
                {
                    ElleLix.Diagnostics.Logger.LogWarning(string.Format("Control - {0}.SelectedIndex Error: Invalid Index value of {1}.  Number of items={2}", Name, value, (m_control as System.Windows.Forms.ComboBox).Items.Count));
                }
            }
        }

        /// <summary>
        /// Number of items currently in the control, or 0 when there is no control.
        /// </summary>
        [Browsable(false)]
        [ElleLix.Visualization.GraphicLibrary.aaRuntimeProperty(true)]
        [aaLocalizedDescription("GraphicElement.ListBox.CountDescription")]
        public int Count
        {
            get
            {
                if (this.m_control == null)
                    return 0;

                return (this.m_control as ComboBox).Items.Count;
            }
        }

        /// <summary>
        /// Read straight from the default animation.
        /// </summary>
        [ElleLix.Visualization.GraphicLibrary.aaRuntimeProperty(true)]
        [Browsable(false)]
        [aaLocalizedDescription("GraphicElement.ListBox.NewIndexDescription")]
        public int NewIndex
        {
            get
            {
                return this.m_animationDefault.NewIndex;
            }
        }

        /// <summary>
        /// Appends a caption through the default animation and selects the returned index. It
        /// returns -1 when there is no control, when the animation returns -1, or after an
        /// exception, which is logged rather than thrown.
        /// </summary>
        [ElleLix.Visualization.GraphicLibrary.aaRuntimeMethod(true)]
        [aaLocalizedDescription("GraphicElement.ComboBox.AddItemDescription")]
        public int AddItem(string caption)
        {
            if (this.m_control == null)
                return -1;

            int index = -1;
            try
            {
                index = this.m_animationDefault.AddItem(caption);
                if (index != -1)
                {
                    (this.m_control as ComboBox).SelectedIndex = index;
                }
            }
            catch (System.Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error adding item {0} to combobox {1} -{2}", caption, Name, ex));
            }

            return index;
        }

        /// <summary>
        /// Same as AddItem(caption), except that the new index is selected only when selectItem is
        /// true.
        /// </summary>
        [ElleLix.Visualization.GraphicLibrary.aaRuntimeMethod(true)]
        [aaLocalizedDescription("GraphicElement.ComboBox.AddItemDescription")]
        public int AddItem(string caption, bool selectItem)
        {
            if (this.m_control == null)
                return -1;

            int index = -1;
            try
            {
                index = this.m_animationDefault.AddItem(caption);
                if ((index != -1) && (selectItem))
                {
                    (this.m_control as ComboBox).SelectedIndex = index;
                }
            }
            catch (System.Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error adding item {0} to combobox {1} -{2}",caption, Name, ex));
            }

            return index;
        }

        /// <summary>
        /// Does not touch the control's items itself. At design time the control is refreshed when
        /// the animation raises ItemListChanged, which calls UpdateItems.
        /// </summary>
        [ElleLix.Visualization.GraphicLibrary.aaRuntimeMethod(true)]
        [aaLocalizedDescription("GraphicElement.ComboBox.ClearDescription")]
        public void Clear()
        {
            if (this.m_control == null)
                return;

            try
            {
                this.m_animationDefault.Clear();
            }
            catch (System.Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error clearing items in combobox {0} -{1}", Name, ex));
            }
        }

        /// <summary>
        /// Removes the item at the given index through the animation; any exception is logged.
        /// </summary>
        [ElleLix.Visualization.GraphicLibrary.aaRuntimeMethod(true)]
        [aaLocalizedDescription("GraphicElement.ComboBox.DeleteItemDescription")]
        public void DeleteItem(int index)
        {
            if (this.m_control == null)
                return;

            try
            {
                this.m_animationDefault.DeleteItem(index);
            }
            catch (System.Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error deleting item at index {0} in combobox {1} -{2}", index, Name, ex));
            }
        }

        /// <summary>
        /// Passes whatever index the control reports as selected, which is -1 when nothing is
        /// selected; the animation handles that value.
        /// </summary>
        [ElleLix.Visualization.GraphicLibrary.aaRuntimeMethod(true)]
        [aaLocalizedDescription("GraphicElement.ComboBox.DeleteSelectionDescription")]
        public void DeleteSelection()
        {
            if (this.m_control == null)
                return;

            try
            {
                int index = (this.m_control as ComboBox).SelectedIndex;
                this.m_animationDefault.DeleteItem(index);
            }
            catch (System.Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error deleting selected item in combobox {0} -{1}", Name, ex));
            }
        }

        /// <summary>
        /// Without a control, or after a logged exception, it returns -1. Otherwise it passes on
        /// the animation's search result, with optional case-insensitive matching.
        /// </summary>
        [ElleLix.Visualization.GraphicLibrary.aaRuntimeMethod(true)]
        [aaLocalizedDescription("GraphicElement.ComboBox.FindItemDescription")]
        public int FindItem(string caption, bool bIgnoreCase)
        {
            if (this.m_control == null)
                return -1;

            try
            {
                return this.m_animationDefault.FindItem(caption, bIgnoreCase);
            }
            catch (System.Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error finding item {0} in combobox {1} -{2}", caption, Name, ex));
            }

            return -1;
        }

        /// <summary>
        /// Returns null when there is no control, but an empty string after the animation throws.
        /// </summary>
        [ElleLix.Visualization.GraphicLibrary.aaRuntimeMethod(true)]
        [aaLocalizedDescription("GraphicElement.ComboBox.GetItemDescription")]
        public string GetItem(int index)
        {
            if (this.m_control == null)
                return null;

            try
            {
                return this.m_animationDefault.GetItem(index);
            }
            catch (System.Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error getting item at index {0} in combobox {1} -{2}", index, Name, ex));
            }

            return string.Empty;
        }

        /// <summary>
        /// Inserts at the current selection index, then selects the index the animation returns.
        /// With nothing selected, the animation receives -1.
        /// </summary>
        [ElleLix.Visualization.GraphicLibrary.aaRuntimeMethod(true)]
        [aaLocalizedDescription("GraphicElement.ComboBox.InsertItemDescription")]
        public int InsertItem(string caption)
        {
            if (this.m_control == null)
                return -1;

            int index = -1;
            try
            {
                int curIndex = (this.m_control as ComboBox).SelectedIndex;
                index = this.m_animationDefault.InsertItem(curIndex, caption);
                if (index != -1)
                {
                    (this.m_control as ComboBox).SelectedIndex = index;
                }
            }
            catch (System.Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error inserting item {0} in combobox {1} -{2}", caption, Name, ex));
            }

            return index;
        }

        /// <summary>
        /// Returns null without a control and an empty string after a logged failure, matching
        /// GetItem.
        /// </summary>
        [ElleLix.Visualization.GraphicLibrary.aaRuntimeMethod(true)]
        [aaLocalizedDescription("GraphicElement.ComboBox.GetItemDataDescription")]
        public object GetItemData(int index)
        {
            if (this.m_control == null)
                return null;

            try
            {
                return this.m_animationDefault.GetItemData(index);
            }
            catch (System.Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error getting item data at index {0} in combobox {1} -{2}", index, Name, ex));
            }

            return string.Empty;
        }

        /// <summary>
        /// Attaches arbitrary data to an item through the animation; failures are logged.
        /// </summary>
        [ElleLix.Visualization.GraphicLibrary.aaRuntimeMethod(true)]
        [aaLocalizedDescription("GraphicElement.ComboBox.SetItemDataDescription")]
        public void SetItemData(int index, object data)
        {
            if (this.m_control == null)
                return;

            try
            {
                this.m_animationDefault.SetItemData(index, data);
            }
            catch (System.Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error setting item data at index {0} in combobox {1} -{2}", index, Name, ex));
            }
        }

        /// <summary>
        /// Loads the list from a file through the animation, logging any exception instead of
        /// throwing it.
        /// </summary>
        [ElleLix.Visualization.GraphicLibrary.aaRuntimeMethod(true)]
        [aaLocalizedDescription("GraphicElement.ComboBox.LoadListDescription")]
        public void LoadList(string filename)
        {
            try
            {
                this.m_animationDefault.LoadList(filename);
            }
            catch (System.Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error loading list from file {0} in combobox {1} -{2}", filename, Name, ex));
            }
        }

        /// <summary>
        /// Saves the list to a file through the animation; does nothing when there is no control.
        /// </summary>
        [ElleLix.Visualization.GraphicLibrary.aaRuntimeMethod(true)]
        [aaLocalizedDescription("GraphicElement.ComboBox.SaveListDescription")]
        public void SaveList(string filename)
        {
            if (this.m_control == null)
                return;

            try
            {
                this.m_animationDefault.SaveList(filename);
            }
            catch (System.Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error saving list to file {0} in combobox {1} -{2}", filename, Name, ex));
            }
        }

        /// <summary>
        /// Creates the transparent-painting combo box in DropDownList style with MaxLength 0. While
        /// m_bLoaded is false, the cached fields are seeded from this new control so they hold real
        /// defaults. After a load, the fields keep the loaded values, which LoadControlProperties
        /// applies.
        /// </summary>
        protected override Control CreateControl()
        {
            ComboBox comboBox = new aaTransparentComboBox();
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.MaxLength = 0;

            if (!this.m_bLoaded)
            {
                this.m_dropDownStyle = comboBox.DropDownStyle;
                this.m_integralHeight = comboBox.IntegralHeight;
                this.m_dropDownWidth = comboBox.DropDownWidth;
                this.m_maxDropDownItems = comboBox.MaxDropDownItems;
                this.m_maxLength = comboBox.MaxLength;
            }

            return comboBox;
        }

        //If an aaControl-derived wants a non-default size, it can override this method.
        protected override void SetDefaultSize()
        {
            //leaving empty will prevent the control from having a default size
            //but will still size it to the size specified in the XML file.
        }

        /// <summary>
        /// Element type reported to the library; it matches the tag set in the constructor.
        /// </summary>
        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.ComboBox; }
        }

        /// <summary>
        /// Raised by OnValueChanged after a runtime selection or text change.
        /// </summary>
        internal override event EventHandler ValueChanged;
        #region IaaCommonControl
        /// <summary>
        /// Animation type used to look up m_animationDefault in Animations.
        /// </summary>
        public override aaAnimationType RequiredAnimation
        {
            get { return aaAnimationType.ComboBox; }
        }

        /// <summary>
        /// Getting returns the cached value. Setting selects the matching item, or shows text in
        /// editable styles, rather than changing the list.
        /// </summary>
        public override object Value
        {
            get
            {
                return this.m_objValue;
            }
            set
            {
                // Without a control, the call returns before m_objValue is stored, so the cached
                // value stays unchanged.
                if (this.m_control == null)
                    return;

                aaListItem matchingItem = null;
                aaListItem selectedItem = null;

                ComboBox comboBox = this.m_control as ComboBox;

                if (comboBox != null)
                {
                    // The current selection is remembered so that a match which is already
                    // selected is not assigned again.
                    int selectIndex = comboBox.SelectedIndex;

                    if (selectIndex > -1 && comboBox.Items.Count > 0)
                    {
                        selectedItem = comboBox.Items[selectIndex] as aaListItem;
                    }

                    // The first item whose Value compares equal under
                    // aaWinCCTypeConverter.CompareDotNetValues wins; later duplicates are never
                    // chosen.
                    foreach (aaListItem li in (this.m_control as ComboBox).Items)
                    {
                        if (aaWinCCTypeConverter.CompareDotNetValues(li.Value, value))
                        {
                            matchingItem = li;
                            break;
                        }
                    }

                    // Assigning SelectedItem raises SelectedIndexChanged. At runtime, that handler
                    // writes the item's Value into m_objValue and fires ValueChanged before this
                    // setter stores the passed value.
                    if (matchingItem != null && selectedItem != matchingItem)
                        comboBox.SelectedItem = matchingItem;

                    // With no match, an editable style shows the value as text, with null becoming
                    // an empty string; a DropDownList keeps its current selection. For example,
                    // value 42 with no item holding 42 displays 42 in a DropDown box.
                    if ((matchingItem == null) && (this.DropDownType != System.Windows.Forms.ComboBoxStyle.DropDownList))
                    {
                        string newValueText = (null != value) ? value.ToString() : string.Empty;

                        if (this.m_control.Text != newValueText)
                            this.m_control.Text = newValueText;
                    }
                }


                // Stored last, so the caller's value replaces whatever the selection handler
                // wrote.
                this.m_objValue = value;
            }
        }

        /// <summary>
        /// Height can change only in Simple style; other styles return false. Without a control,
        /// the base rule decides.
        /// </summary>
        public override bool CanChangeHeight
        {
            get
            {
                if (this.m_control != null)
                {
                    if (((this.m_control as ComboBox).DropDownStyle != ComboBoxStyle.Simple))
                        return false;
                }
                return base.CanChangeHeight;
            }
        }

        /// <summary>
        /// Base initialization must succeed first. The control then gets the shared ambient data
        /// for background repaints, displays the Caption member, and is prepared for owner drawing.
        /// </summary>
        public override bool Initialize(aaGraphicContainer p_parentContainer, aaGraphicContainer p_owningContainer, aaSharedAmbientData p_sharedAmbientData, bool p_UILess)
        {
             if (!base.Initialize(p_parentContainer, p_owningContainer, p_sharedAmbientData, p_UILess))
                 return false;

            if (this.m_control != null)
            {
                (this.m_control as aaTransparentComboBox).AmbientData = p_sharedAmbientData;
                (this.m_control as ComboBox).DisplayMember = "Caption";

                this.SetupDrawItem();
            }

            // Bound here so that both branches below work with the current animation.
            this.m_animationDefault = this.Animations[this.RequiredAnimation] as aaComboBoxAnimation;

            // At runtime, selection and text changes are tracked to maintain Value. In other modes
            // the element follows animation state changes and animation list changes, so the
            // design surface shows the animation's items.
            if (m_container != null && m_container.DesignMode == aaDesignMode.Runtime)
            {
                SetupValueChangedEvent();
            }
            else
            {
                // The parent container raises this event for every element; the handler filters
                // for this instance.
                this.ParentContainer.GraphicElementAnimationStateChanged += new aaGraphicElementAnimationStateChangedEventHandler(OnGraphicElementAnimationStateChanged);

                // If the combobox is in non-animated state by default, the animation will be initialized upon animation manager changed event
                SetupListChangeEvent();
            }

            return true;
        }

        /// <summary>
        /// Mirrors Initialize. DrawItem is detached only for DropDownList, the only style
        /// SetupDrawItem attaches it for, and the same mode test chooses which event set to remove.
        /// </summary>
        public override void Uninitialize()
        {
            ComboBox comboBox = this.m_control as ComboBox;

            if (comboBox != null)
            {
                if (comboBox.DropDownStyle == ComboBoxStyle.DropDownList)
                    comboBox.DrawItem -= new DrawItemEventHandler(OnDrawItem);
            }

            if (m_container != null && m_container.DesignMode == aaDesignMode.Runtime)
            {
                RemoveValueChangedEvent();
            }
            else
            {
                RemoveListChangedEvent();
                this.ParentContainer.GraphicElementAnimationStateChanged -= new aaGraphicElementAnimationStateChangedEventHandler(OnGraphicElementAnimationStateChanged);
            }
            
            base.Uninitialize();
        }

        /// <summary>
        /// Wraps selected property descriptors with a read-only flag and reinserts each at its
        /// original index, so the property grid order stays the same. Lookups use the XML attribute
        /// constants, which equal the property names, and match case-sensitively.
        /// </summary>
        public override System.ComponentModel.PropertyDescriptorCollection GetCurrentProperties(System.Attribute[] attributes)
        {
            System.ComponentModel.PropertyDescriptorCollection pdc =
                base.GetCurrentProperties(attributes);

            System.ComponentModel.PropertyDescriptor pd = null;

            // DropDownWidth and MaxDropDownItems are read-only for a Simple box, which has no
            // drop-down, or when the container is read-only.
            foreach (string str in DropdownOnlyProps)
            {
                pd = pdc.Find(str, false);
                if (pd != null)
                {
                    int index = pdc.IndexOf(pd);
                    pdc.Remove(pd);

                    aaCustomPropertyDescriptor cpd =
                        new aaCustomPropertyDescriptor(pd, this.DropDownType == System.Windows.Forms.ComboBoxStyle.Simple || this.m_container.ReadOnly);

                    pdc.Insert(index, cpd);
                }
            }

            // DropDownType is read-only in a read-only container or when the animation carries
            // enum data, the same condition under which its setter returns early.
            pd = pdc.Find(aaComboBox.m_xmlAttr_DropDownType, false);
            if (pd != null)
            {
                int index = pdc.IndexOf(pd);
                pdc.Remove(pd);

                aaCustomPropertyDescriptor cpd =
                    new aaCustomPropertyDescriptor(pd, this.m_container.ReadOnly || IsDropDownTypeRO());

                pdc.Insert(index, cpd);
            }

            // IntegralHeight is editable only in Simple style, because the DropDownType setter
            // forces it off for the other styles.
            pd = pdc.Find(aaComboBox.m_xmlAttr_IntegralHeight, false);
            if (pd != null)
            {
                int index = pdc.IndexOf(pd);
                pdc.Remove(pd);

                aaCustomPropertyDescriptor cpd =
                    new aaCustomPropertyDescriptor(pd, this.m_container.ReadOnly || this.DropDownType != System.Windows.Forms.ComboBoxStyle.Simple);

                pdc.Insert(index, cpd);
            }

            return pdc;
        }

        /// <summary>
        /// After the base binary load, a Simple box without integral height is resized through a
        /// round trip via DropDown style. Its saved Size is reapplied across the style switches,
        /// and IntegralHeight is cleared again at the end.
        /// </summary>
        internal override void Load(BinaryReader r, uint graphicVersion)
        {
            base.Load(r, graphicVersion);

            ComboBox comboBox = this.m_control as ComboBox;

            // Recalculate the height of a simple-style combobox without integral height
            if (comboBox != null)
            {
                if (comboBox.DropDownStyle == ComboBoxStyle.Simple && comboBox.IntegralHeight == false)
                {
                    // Size is captured before any style switch, since switching styles can change
                    // the control's height.
                    SizeF size = this.Size;

                    comboBox.DropDownStyle = ComboBoxStyle.DropDown;
                    comboBox.IntegralHeight = true;

                    comboBox.Width = (int)size.Width;
                        // Change to dropdown style first to calculate the combobox minimum height
                    comboBox.DropDownStyle = ComboBoxStyle.Simple;

                    comboBox.Height = (int)size.Height;
                        // Change to simple style - IntegralHeight is not honored
                    comboBox.IntegralHeight = false;
                }
            }
        }

        /// <summary>
        /// True when the default animation carries enum data; GetCurrentProperties uses it to lock
        /// DropDownType.
        /// </summary>
        private bool IsDropDownTypeRO()
        {
            if ((this.m_animationDefault != null) &&
                (this.m_animationDefault.AnimationDataType == aaAnimationDataType.Enum))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Binary layout, in order: style name as a string, then IntegralHeight, DropDownWidth,
        /// MaxDropDownItems and MaxLength. Both LoadControlProperties and LoadControlVersion99 read
        /// this order, so any change must be made in all three places. A control must exist when
        /// this runs.
        /// </summary>
        protected override void SaveControlProperties(BinaryWriter w)
        {
            ComboBox comboBox = this.m_control as ComboBox;

            w.Write(comboBox.DropDownStyle.ToString());
            w.Write(comboBox.IntegralHeight);
            w.Write(comboBox.DropDownWidth);
            w.Write(comboBox.MaxDropDownItems);
            w.Write(comboBox.MaxLength);
        }

        protected override void LoadControlProperties(BinaryReader r, uint graphicVersion)
        {
            // Parsed case-insensitively. The values go into the cached fields first, so they
            // persist even if no control exists yet.
            m_dropDownStyle = (ComboBoxStyle)System.Enum.Parse(typeof(ComboBoxStyle), r.ReadString(), true);
            m_integralHeight = r.ReadBoolean();

            // This will ensure that the height is calculated for the control during load
            if (m_dropDownStyle == ComboBoxStyle.DropDown ||
                m_dropDownStyle == ComboBoxStyle.DropDownList)
                m_integralHeight = false;

            m_dropDownWidth = r.ReadInt32();
            m_maxDropDownItems = r.ReadInt32();
            m_maxLength = r.ReadInt32();

            // On a first load, the base rectangle supplies the size. On a recreate, the previously
            // captured size is kept and pushed onto the new control below.
            if (!IsRecreateControl)
            {
                m_width = (int)this.m_baseRect.Width;
                m_height = (int)this.m_baseRect.Height;
            }

            ComboBox comboBox = this.m_control as ComboBox;

            if (comboBox != null)
            {
                comboBox.DropDownStyle = m_dropDownStyle;
                comboBox.IntegralHeight = m_integralHeight;

                // A stored width of zero or less counts as no explicit width, so the control's own
                // default is taken into the cache.
                if (m_dropDownWidth > 0)
                {
                    comboBox.DropDownWidth = m_dropDownWidth;
                }
                else
                {
                    m_dropDownWidth = comboBox.DropDownWidth;
                }

                comboBox.MaxDropDownItems = m_maxDropDownItems;
                comboBox.MaxLength = m_maxLength;

                if (IsRecreateControl)
                {
                    comboBox.Width = m_width;
                    comboBox.Height = m_height;
                }

                // Ratio of drop-down width to element width, which
                // ApplyContainerLocationSizeTransform uses to rescale the drop-down. For example,
                // 150 over 100 gives 1.5, so a box later stretched to 200 pixels gets a 300-pixel
                // drop-down.
                m_dropDownWidthRatio = Convert.ToSingle(m_dropDownWidth) / m_width;

                // Event wiring and owner drawing both depend on the style applied above, so they
                // must come after the property assignments.
                SetupValueChangedEvent();

                SetupDrawItem();
            }
        }

        /// <summary>
        /// Switches to OwnerDrawFixed with OnDrawItem, but only for DropDownList. In design mode
        /// this always happens; at runtime it happens only when the primary fill color is not
        /// opaque white, so a white box keeps system drawing.
        /// </summary>
        void SetupDrawItem()
        {
            ComboBox cb = this.m_control as ComboBox;
            aaGraphicElement elem = this;
            bool runtime = ((m_container != null) && (m_container.DesignMode == aaDesignMode.Runtime));
            if (runtime && elem != null && elem.m_fillStyleData.m_fillStyle.Color1 != this.whiteColor
                    || !runtime)
            {
                if (cb != null && cb.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    cb.DrawMode = DrawMode.OwnerDrawFixed;
                    cb.DrawItem += new DrawItemEventHandler(OnDrawItem);
                }
            }
        }


        /// <summary>
        /// At runtime, when element 0 or element 3 of the parent transform differs from 1, the
        /// drop-down width is recomputed from m_dropDownWidthRatio and the control's current width.
        /// A ratio of zero, as before any binary load, leaves the width unchanged.
        /// </summary>
        internal override void ApplyContainerLocationSizeTransform(aaMatrix parentLST, aaMatrix parentRFT)
        {
            base.ApplyContainerLocationSizeTransform(parentLST, parentRFT);

            if (this.m_container != null && this.m_container.DesignMode == aaDesignMode.Runtime && parentLST != null && parentLST.Elements != null)
            {
                if (parentLST.Elements[0] != 1 || parentLST.Elements[3] != 1)
                {
                    if (this.m_control != null)
                    {
                        ComboBox comboBox = this.m_control as ComboBox;

                        if (comboBox != null && m_dropDownWidthRatio > 0)
                        {
                            comboBox.DropDownWidth = Convert.ToInt32(m_dropDownWidthRatio * (comboBox.Width));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Older binary layout. Every field is read even without a control, so the reader stays
        /// positioned for the data that follows. Values go straight to the control and do not touch
        /// the cached fields.
        /// </summary>
        protected override void LoadControlVersion99(BinaryReader r, uint graphicVersion)
        {
            base.LoadControlVersion99(r, graphicVersion);

            string dropDownType = r.ReadString();
            if (m_control != null)
            {
                (m_control as ComboBox).DropDownStyle = (ComboBoxStyle)System.Enum.Parse(typeof(ComboBoxStyle), dropDownType, true);
                // Rewired right after the style is set, because whether TextChanged is subscribed
                // depends on the style.
                SetupValueChangedEvent();
            }

            bool integralHeight = r.ReadBoolean();
            if (m_control != null)
            {
                (m_control as ComboBox).IntegralHeight = integralHeight;
            }

            int dropDownWidth = r.ReadInt32();
            if (m_control != null)
            {
                (m_control as ComboBox).DropDownWidth = dropDownWidth;
            }

            int maxDropDownItems = r.ReadInt32();
            if (m_control != null)
            {
                (m_control as ComboBox).MaxDropDownItems = maxDropDownItems;
            }

            int maxLength = r.ReadInt32();
            if (m_control != null)
            {
                (m_control as ComboBox).MaxLength = maxLength;
            }

            this.OnPropsChanged();
        }

        /// <summary>
        /// Writes attributes only when the format includes NonLocalizable. MaxChars is written only
        /// for editable styles with a nonzero MaxLength: a DropDown box limited to 20 writes
        /// MaxChars 20, while a DropDownList or a limit of 0 writes nothing.
        /// </summary>
        protected override void SaveControlProperties(XmlDocument doc, XmlNode node, ElleLix.Visualization.GraphicLibrary.aaXMLFormat eFormat)
        {
            XmlAttribute xmlAttribute = null;

            // this is a non-localizable value
            if ((eFormat & aaXMLFormat.NonLocalizable) != 0)
            {
                xmlAttribute = doc.CreateAttribute(aaComboBox.m_xmlAttr_DropDownType);
                xmlAttribute.Value = this.DropDownType.ToString();
                node.Attributes.SetNamedItem(xmlAttribute);

                xmlAttribute = doc.CreateAttribute(aaComboBox.m_xmlAttr_DropDownWidth);
                xmlAttribute.Value = XmlConvert.ToString(this.DropDownWidth);
                node.Attributes.SetNamedItem(xmlAttribute);

                xmlAttribute = doc.CreateAttribute(aaComboBox.m_xmlAttr_MaxDropDownItems);
                xmlAttribute.Value = XmlConvert.ToString(this.MaxDropDownItems);
                node.Attributes.SetNamedItem(xmlAttribute);

                xmlAttribute = doc.CreateAttribute(aaComboBox.m_xmlAttr_IntegralHeight);
                xmlAttribute.Value = XmlConvert.ToString(this.IntegralHeight);
                node.Attributes.SetNamedItem(xmlAttribute);

                if (this.DropDownType != System.Windows.Forms.ComboBoxStyle.DropDownList && this.MaxLength != 0)
                {
                    xmlAttribute = doc.CreateAttribute(aaComboBox.m_xmlAttr_MaxChars);
                    xmlAttribute.Value = XmlConvert.ToString(this.MaxLength);
                    node.Attributes.SetNamedItem(xmlAttribute);
                }
            }
        }

        /// <summary>
        /// Nodes from graphic version 0 are skipped; version 1 and later go through
        /// LoadLatestVersion.
        /// </summary>
        protected override void LoadControlProperties(XmlNode node, uint graphicVersion)
        {
            if (graphicVersion >= 1)
            {
                LoadLatestVersion(node);
            }
        }

        /// <summary>
        /// Applies attributes through the public setters, so their rules hold here too. Enum
        /// animation blocks DropDownType, widths of zero or less and item counts outside 1 to 100
        /// are ignored, and design mode notifies the container. Missing attributes leave the
        /// current values alone.
        /// </summary>
        private void LoadLatestVersion(XmlNode node)
        {
            XmlNode xmlNode = node.Attributes.GetNamedItem(aaComboBox.m_xmlAttr_DropDownType);
            if (xmlNode != null)
            {
                // Parsed case-sensitively, unlike the binary path; an unknown name makes
                // Enum.Parse throw.
                this.DropDownType = (ComboBoxStyle)System.Enum.Parse(typeof(ComboBoxStyle), xmlNode.Value);
            }

            xmlNode = node.Attributes.GetNamedItem(aaComboBox.m_xmlAttr_IntegralHeight);
            if (xmlNode != null)
            {
                this.IntegralHeight = XmlConvert.ToBoolean(xmlNode.Value);
            }

            xmlNode = node.Attributes.GetNamedItem(aaComboBox.m_xmlAttr_DropDownWidth);
            if (xmlNode != null)
            {
                this.DropDownWidth = XmlConvert.ToInt32(xmlNode.Value);
            }

            xmlNode = node.Attributes.GetNamedItem(aaComboBox.m_xmlAttr_MaxDropDownItems);
            if (xmlNode != null)
            {
                this.MaxDropDownItems = XmlConvert.ToInt32(xmlNode.Value);
            }

            // DropDownType has already been applied, so this test sees the loaded style; a
            // DropDownList ignores any MaxChars attribute.
            if (this.DropDownType != System.Windows.Forms.ComboBoxStyle.DropDownList)
            {
                xmlNode = node.Attributes.GetNamedItem(aaComboBox.m_xmlAttr_MaxChars);
                if (xmlNode != null)
                {
                    this.MaxLength = XmlConvert.ToInt32(xmlNode.Value);
                }
            }

            this.OnPropsChanged();
        }

        #endregion

        #region IaaItemListControl Members

        /// <summary>
        /// Rebuilds the control's items from the given array, with null meaning an empty list. The
        /// current Value is captured before clearing, because clearing can reset the selection and,
        /// through OnSelectedIndexChanged, m_objValue.
        /// </summary>
        public void UpdateItems(ElleLix.Visualization.GraphicLibrary.CommonControls.aaListItem[] items)
        {
            if (this.m_control == null)
                return;

            object value = this.Value;

            (this.m_control as ComboBox).Items.Clear();
            if (items != null)
            {
                (this.m_control as ComboBox).Items.AddRange(items);
            }

            // At runtime, the saved value is assigned again so its matching item is reselected in
            // the new list, and Count listeners are notified. In other modes OnPropsChanged is
            // raised instead.
            if (m_container != null && m_container.DesignMode == aaDesignMode.Runtime)
            {
                // If items is null, the combo box may contain items that match the passed value
                // we must explicitly clear the value in this case to ensure that the item is updated
                // blank in the event that the value has been removed from the items list
                if (items == null)
                    this.Value = null;
                else
                    this.Value = value;

                if (this.HasRuntimePropertyMgr)
                    this.RuntimePropertyMgr.OnPropertyValueChanged("Count");
            }
            else
            {
                OnPropsChanged();
            }
        }

        #endregion

        /// <summary>
        /// Owner-draw painter for DropDownList items. The registry text rendering option selects
        /// the hint: 1 for antialiasing, 2 for ClearType grid fitting, and anything else for the
        /// system default.
        /// </summary>
        private void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            ComboBox cb = sender as ComboBox;

            if (null != cb)
            {
                int textRenderingOption = ElleLix.Visualization.GraphicLibrary.Common.aaRegistry.GetTextRenderingOption();
                switch (textRenderingOption)
                {
                    case 1:
                        e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                        break;

                    case 2:
                        e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                        break;

                    default:
                        e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
                        break;
                }

                // The background is drawn before the index check, so an empty list, where Index is
                // -1, still paints a blank area before returning.
                e.DrawBackground();

                // This is an equality test, not a flag test: the focus rectangle appears only when
                // Focus is the only state bit, so an item that is both focused and selected gets
                // none.
                if (e.State == DrawItemState.Focus)
                    e.DrawFocusRectangle();

                int index = e.Index;
                if (index < 0 || index >= cb.Items.Count)
                    return;

                aaListItem item = cb.Items[index] as aaListItem;
                // Items that are not aaListItem draw as blank text.
                string caption = (null != item) ? item.Caption.ToString() : "";

                using (SolidBrush brush = new SolidBrush(e.ForeColor))
                {
                    e.Graphics.DrawString(caption, e.Font, brush, e.Bounds);
                }
            }
        }

        /// <summary>
        /// Rebinds the animation and, at runtime, subscribes the handlers again. Each handler is
        /// removed before it is added, so repeated calls from Initialize and the binary loaders
        /// leave one subscription each. TextChanged is added only for editable styles, so a
        /// DropDownList's Value follows selection alone.
        /// </summary>
        private void SetupValueChangedEvent()
        {
            if (this.m_control != null)
            {
                (this.m_control as ComboBox).DisplayMember = "Caption";

                this.m_animationDefault = this.Animations[this.RequiredAnimation] as aaComboBoxAnimation;

                if (m_container != null && m_container.DesignMode == aaDesignMode.Runtime)
                {
                    (this.m_control as ComboBox).TextChanged -= new EventHandler(OnTextChanged);
                    (this.m_control as ComboBox).SelectedIndexChanged -= new EventHandler(OnSelectedIndexChanged);

                    if (this.DropDownType != System.Windows.Forms.ComboBoxStyle.DropDownList)
                    {
                        (this.m_control as ComboBox).TextChanged += new EventHandler(OnTextChanged);
                    }

                    (this.m_control as ComboBox).SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
                }
            }
        }

        /// <summary>
        /// Counterpart of SetupValueChangedEvent; it unsubscribes only in runtime mode, the only
        /// mode that subscribes.
        /// </summary>
        private void RemoveValueChangedEvent()
        {
            if (this.m_control != null)
            {
                if (m_container != null && m_container.DesignMode == aaDesignMode.Runtime)
                {
                    (this.m_control as ComboBox).TextChanged -= new EventHandler(OnTextChanged);
                    (this.m_control as ComboBox).SelectedIndexChanged -= new EventHandler(OnSelectedIndexChanged);
                }
            }
        }

        /// <summary>
        /// For editable styles, Value becomes the control's text as read by Win32.GetControlText,
        /// so typed text that matches no item still becomes the value.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            if (this.m_control != null)
            {
                this.m_objValue = ElleLix.Visualization.GraphicLibrary.Win32.GetControlText(this.m_control);
                
                this.OnValueChanged();
            }
        }

        /// <summary>
        /// Value becomes the selected item's Value, or null when the selection is cleared or the
        /// selected item is not an aaListItem.
        /// </summary>
        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.m_control == null)
                return;

            this.m_objValue = null;

            aaListItem selItem = (this.m_control as ComboBox).SelectedItem as aaListItem;

            if (selItem != null)
            {
                this.m_objValue = selItem.Value;
            }

            this.OnValueChanged();
        }

        /// <summary>
        /// Raises ValueChanged first. At runtime it then tells the runtime property manager that
        /// both Value and SelectedIndex changed, since either handler can move both.
        /// </summary>
        private void OnValueChanged()
        {
            if (this.m_control == null)
                return;

            // Inform the user of value changed event
            if (this.ValueChanged != null)
                this.ValueChanged(this, System.EventArgs.Empty);

            // Notify the runtime property about value changed
            if (this.m_container != null && this.m_container.DesignMode == aaDesignMode.Runtime && this.HasRuntimePropertyMgr)
            {
                this.RuntimePropertyMgr.OnPropertyValueChanged("Value");
                this.RuntimePropertyMgr.OnPropertyValueChanged("SelectedIndex");
            }
        }

        /// <summary>
        /// Copies the animation's sorted items into the control whenever the animation's list
        /// changes; the sender must be the animation.
        /// </summary>
        private void OnAnimationItemListChanged(object sender, EventArgs e)
        {
            UpdateItems((sender as aaComboBoxAnimation).SortedItems);
        }

        /// <summary>
        /// Detaches from the old animation before the lookup, because the lookup may now return a
        /// different instance. It then copies that animation's items in once and subscribes for
        /// later changes. With no animation, the control's items stay as they were.
        /// </summary>
        private void SetupListChangeEvent()
        {
            if (this.m_animationDefault != null)
            {
                this.m_animationDefault.ItemListChanged -= new EventHandler(OnAnimationItemListChanged);
            }

            this.m_animationDefault = this.Animations[this.RequiredAnimation] as aaComboBoxAnimation;

            if (m_animationDefault != null)
            {
                UpdateItems(this.m_animationDefault.SortedItems);

                this.m_animationDefault.ItemListChanged += new EventHandler(OnAnimationItemListChanged);
            }
        }

        private void RemoveListChangedEvent()
        {
            if (this.m_animationDefault != null)
            {
                this.m_animationDefault.ItemListChanged -= new EventHandler(OnAnimationItemListChanged);
            }
        }

        /// <summary>
        /// Reacts only to its own element. Fetching the animation again may change
        /// AnimationDataType, which drives read-only flags, so cached descriptors are cleared.
        /// </summary>
        private void OnGraphicElementAnimationStateChanged(aaGraphicElement graphicElement, aaAnimationsState newState)
        {
            if ((object.ReferenceEquals(graphicElement, this)))
            {
                SetupListChangeEvent();

                ClearPropertyDescriptorsCache();
            }
        }

        #region IKeyFilter Members

        /// <summary>
        /// Among function keys, only F4 counts as input. With Control held, only Ctrl, C, V, X, Y
        /// and Z do. Every other key counts as input: F5 gives false, Ctrl+A false, Ctrl+C true and
        /// Enter true.
        /// </summary>
        public bool IsInputKey(Keys keydata, Keys modifiers)
        {
            if (keydata >= Keys.F1 && keydata <= Keys.F24)
            {
                if (keydata == Keys.F4)
                    return true;

                return false;
            }

            if ((modifiers & Keys.Control) == Keys.Control)
            {
                switch (keydata)
                {
                    case Keys.ControlKey:
                    case Keys.C:
                    case Keys.V:
                    case Keys.X:
                    case Keys.Y:
                    case Keys.Z:
                        return true;
                    default:
                        break;
                }
                return false;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// ComboBox subclass that repaints when the shared window background color changes, and in
        /// one case fills its own background with that color.
        /// </summary>
        private class aaTransparentComboBox : ComboBox
        {
            private aaSharedAmbientData m_ambientData = null;

            internal aaSharedAmbientData AmbientData
            {
                get
                {
                    return this.m_ambientData;
                }
                // Moves the color-change subscription from the previous ambient data object to the
                // new one, so only one source triggers Refresh.
                set
                {
                    if (this.m_ambientData != null)
                        this.m_ambientData.WindowBkColorChanged -= new System.EventHandler(this.OnAmbientColorChanged);

                    this.m_ambientData = value;

                    if (this.m_ambientData != null)
                        this.m_ambientData.WindowBkColorChanged += new System.EventHandler(this.OnAmbientColorChanged);
                }
            }

            private void OnAmbientColorChanged(object sender, System.EventArgs e)
            {
                this.Refresh();
            }

            /// <summary>
            /// Releases the ambient-data subscription on disposal, so the shared object no longer
            /// calls this control.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (this.m_ambientData != null)
                    {
                        this.m_ambientData.WindowBkColorChanged -= new System.EventHandler(this.OnAmbientColorChanged);
                        this.m_ambientData = null;
                    }
                }

                base.Dispose(disposing);
            }

            protected override void WndProc(ref Message m)
            {
                try
                {
                    // For message 0x14 on a Simple box with IntegralHeight set and ambient data
                    // present, the device context handle in WParam is filled with the ambient
                    // window color before the base window procedure runs.
                    if (m.Msg == 0x14 && this.m_ambientData != null && DropDownStyle == System.Windows.Forms.ComboBoxStyle.Simple && this.IntegralHeight == true)
                    {
                        // The Graphics object wraps the handle only for this fill and is disposed
                        // before the base procedure handles the message.
                        using (Graphics graphics = Graphics.FromHdcInternal(m.WParam))
                        {
                            using (SolidBrush solidBrush = new SolidBrush(this.m_ambientData.WindowBkColor))
                            {
                                graphics.FillRectangle(solidBrush, this.ClientRectangle);
                            }
                        }
                    }

                    base.WndProc(ref m);
                }
                catch (System.Exception)
                {

                }
            }
        }

        /// <summary>
        /// Property names that GetCurrentProperties locks for Simple style. The entries are XML
        /// attribute constants, which equal the property names.
        /// </summary>
        static string[] DropdownOnlyProps = {
            aaComboBox.m_xmlAttr_MaxDropDownItems,
            aaComboBox.m_xmlAttr_DropDownWidth
        };
    }
}
