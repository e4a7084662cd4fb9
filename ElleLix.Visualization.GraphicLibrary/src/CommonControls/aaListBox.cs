/*
 * Presents a Windows Forms list box as a graphic element, and sends every item operation to the
 * list-box animation object kept in m_animationDefault. The animation raises ItemListChanged, and
 * UpdateItems then rebuilds the control's items from the animation's SortedItems. At runtime, the
 * control's selection, scroll and size events become runtime property-change notifications. At
 * design time, the element listens for animation state changes and rewires the list feed.
 * IntegralHeight and HorizontalScrollbar round-trip through binary and XML, and fields cache them
 * while no control exists. Initialize must run before the item methods, because it assigns
 * m_animationDefault.
 */
namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    using ElleLix.Visualization.GraphicLibrary;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;

    public class aaListBox : aaCommonControl, IaaItemListControl, IKeyFilter
    {
        /// <summary>
        /// The animation object that owns the item list; found by RequiredAnimation in Initialize
        /// and again in SetupListChangeEvent.
        /// </summary>
        private aaListBoxAnimation m_animationDefault;
        /// <summary>
        /// Cached value returned by the HorizontalScrollbar getter when no control exists; set from
        /// control defaults, from loaded data, or after a successful setter call.
        /// </summary>
        private bool m_horizontalScrollbar;
        /// <summary>
        /// Cached value returned by the IntegralHeight getter when no control exists; kept in step
        /// the same way as m_horizontalScrollbar.
        /// </summary>
        private bool m_integralHeight;
        protected static readonly DateTime MIN_DATETIME = new DateTime(0x76b, 12, 30, 0, 0, 0);
        private const string m_xmlAttr_HorizontalScrollbar = "HorizontalScrollbar";
        private const string m_xmlAttr_IntegralHeight = "IntegralHeight";

        internal aaListBox()
        {
            this.m_type = aaGraphicElementType.ListBox;
        }

        [aaRuntimeMethod(true), aaLocalizedDescription("GraphicElement.ListBox.AddItemDescription")]
        public int AddItem(string caption)
        {
            // With no control, -1 is returned and the animation is not touched.
            if (this.m_control == null)
            {
                return -1;
            }
            int index = -1;
            // A returned index other than -1 becomes the control's selection. If that assignment
            // throws, the error is logged and the index already obtained is still returned.
            try
            {
                index = this.m_animationDefault.AddItem(caption);
                if (index != -1)
                {
                    ((System.Windows.Forms.ListBox)this.m_control).SelectedIndex = index;
                }
            }
            catch (Exception exception)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error adding item {0} to listbox {1} -{2}", caption, this.Name, exception));
            }
            return index;
        }

        [aaRuntimeMethod(true), aaLocalizedDescription("GraphicElement.ListBox.ClearDescription")]
        public void Clear()
        {
            // There is no control check here, so the animation is cleared even without a control;
            // any exception, including a missing animation, is logged rather than thrown.
            try
            {
                this.m_animationDefault.Clear();
            }
            catch (Exception exception)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error clearing items in listbox {0} -{1}", this.Name, exception));
            }
        }

        protected override Control CreateControl()
        {
            // The ListBox subclass is used so that vertical scrolling can raise OnVScroll.
            System.Windows.Forms.ListBox box = new aaScrollListBox();
            box.IntegralHeight = true;
            box.HorizontalScrollbar = false;
            // On a fresh element, the cached fields take these defaults (true, false). When the
            // element was loaded, the values read by LoadControlProperties are kept.
            if (!this.m_bLoaded)
            {
                this.m_integralHeight = box.IntegralHeight;
                this.m_horizontalScrollbar = box.HorizontalScrollbar;
            }
            return box;
        }

        [aaRuntimeMethod(true), aaLocalizedDescription("GraphicElement.ListBox.DeleteItemDescription")]
        public void DeleteItem(int index)
        {
            try
            {
                // Unlike the other item methods, this runs without a control check; failures end
                // in the log.
                this.m_animationDefault.DeleteItem(index);
            }
            catch (Exception exception)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error deleting item at index {0} in listbox {1} -{2}", index, this.Name, exception));
            }
        }

        [aaRuntimeMethod(true), aaLocalizedDescription("GraphicElement.ListBox.DeleteSelectionDescription")]
        public void DeleteSelection()
        {
            if (this.m_control != null)
            {
                try
                {
                    // SelectedIndex is -1 when nothing is selected, and that -1 is passed to the
                    // animation as is. Whatever the animation does with it, any exception is
                    // logged.
                    int selectedIndex = ((System.Windows.Forms.ListBox)this.m_control).SelectedIndex;
                    this.m_animationDefault.DeleteItem(selectedIndex);
                }
                catch (Exception exception)
                {
                    ElleLix.Diagnostics.Logger.LogError(string.Format("Error deleting selected item in listbox {0} -{1}", this.Name, exception));
                }
            }
        }

        [aaRuntimeMethod(true), aaLocalizedDescription("GraphicElement.ListBox.FindItemDescription")]
        public int FindItem(string caption, bool bIgnoreCase)
        {
            if (this.m_control == null)
            {
                return -1;
            }
            try
            {
                // A failed search and a thrown exception both give -1 to the caller.
                return this.m_animationDefault.FindItem(caption, bIgnoreCase);
            }
            catch (Exception exception)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error finding item {0} in listbox {1} -{2}", caption, this.Name, exception));
            }
            return -1;
        }

        [aaRuntimeMethod(true), aaLocalizedDescription("GraphicElement.ListBox.GetItemDescription")]
        public string GetItem(int index)
        {
            // Returns null when there is no control, but string.Empty when the animation throws,
            // so callers see two different results for the two cases.
            if (this.m_control == null)
            {
                return null;
            }
            try
            {
                return this.m_animationDefault.GetItem(index);
            }
            catch (Exception exception)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error getting item at index {0} in listbox {1} -{2}", index, this.Name, exception));
            }
            return string.Empty;
        }

        [aaRuntimeMethod(true), aaLocalizedDescription("GraphicElement.ListBox.InsertItemDescription")]
        public int InsertItem(string caption)
        {
            if (this.m_control == null)
            {
                return -1;
            }
            int index = -1;
            try
            {
                // The new item goes at the current selection (-1 when none), and the returned
                // position is then selected. For example, with item 2 selected, the caption is
                // inserted at 2 and index 2 stays selected.
                int selectedIndex = ((System.Windows.Forms.ListBox)this.m_control).SelectedIndex;
                index = this.m_animationDefault.InsertItem(selectedIndex, caption);
                if (index != -1)
                {
                    ((System.Windows.Forms.ListBox)this.m_control).SelectedIndex = index;
                }
            }
            catch (Exception exception)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error inserting item {0} in listbox {1} -{2}", caption, this.Name, exception));
            }
            return index;
        }

        [aaRuntimeMethod(true), aaLocalizedDescription("GraphicElement.ListBox.GetItemDataDescription")]
        public object GetItemData(int index)
        {
            if (this.m_control == null)
            {
                return null;
            }
            try
            {
                return this.m_animationDefault.GetItemData(index);
            }
            catch (Exception exception)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error getting item data at index {0} in listbox {1} -{2}", index, this.Name, exception));
            }
            // On failure this returns string.Empty rather than null, while a missing control gives
            // null.
            return string.Empty;
        }

        [aaRuntimeMethod(true), aaLocalizedDescription("GraphicElement.ListBox.SetItemDataDescription")]
        public void SetItemData(int index, object data)
        {
            if (this.m_control != null)
            {
                try
                {
                    this.m_animationDefault.SetItemData(index, data);
                }
                catch (Exception exception)
                {
                    ElleLix.Diagnostics.Logger.LogError(string.Format("Error setting item data at index {0} in listbox {1} -{2}", index, this.Name, exception));
                }
            }
        }

        [aaRuntimeMethod(true), aaLocalizedDescription("GraphicElement.ListBox.LoadListDescription")]
        public void LoadList(string filename)
        {
            if (this.m_control != null)
            {
                try
                {
                    this.m_animationDefault.LoadList(filename);
                }
                catch (Exception exception)
                {
                    ElleLix.Diagnostics.Logger.LogError(string.Format("Error loading list from file {0} in listbox {1} -{2}", filename, this.Name, exception));
                }
            }
        }

        [aaRuntimeMethod(true), aaLocalizedDescription("GraphicElement.ListBox.SaveListDescription")]
        public void SaveList(string filename)
        {
            if (this.m_control != null)
            {
                try
                {
                    this.m_animationDefault.SaveList(filename);
                }
                catch (Exception exception)
                {
                    ElleLix.Diagnostics.Logger.LogError(string.Format("Error saving list to file {0} in listbox {1} -{2}", filename, this.Name, exception));
                }
            }
        }

        public override bool Initialize(aaGraphicContainer p_parentContainer, aaGraphicContainer p_owningContainer, aaSharedAmbientData p_sharedAmbientData, bool p_UILess)
        {
            // Base initialization must succeed first; its failure stops the rest of the setup.
            if (!base.Initialize(p_parentContainer, p_owningContainer, p_sharedAmbientData, p_UILess))
            {
                return false;
            }
            // Items are aaListItem objects, so the list shows their Caption property.
            if (this.m_control != null)
            {
                ((System.Windows.Forms.ListBox)this.m_control).DisplayMember = "Caption";
            }
            this.m_animationDefault = this.Animations[this.RequiredAnimation] as aaListBoxAnimation;
            if (this.m_control != null)
            {
                // At runtime, selection, vertical scroll and size events feed property
                // notifications. Otherwise, animation state changes are watched, and the list is
                // filled at once from the animation.
                if ((this.m_container != null) && (this.m_container.DesignMode == aaDesignMode.Runtime))
                {
                    ((System.Windows.Forms.ListBox)this.m_control).SelectedIndexChanged += new EventHandler(this.OnSelectedIndexChanged);
                    ((aaScrollListBox)this.m_control).OnVScroll += new EventHandler(this.OnControlVScroll);
                    this.m_control.SizeChanged += new EventHandler(this.OnControlSizeChanged);
                }
                else
                {
                    this.ParentContainer.GraphicElementAnimationStateChanged += new aaGraphicElementAnimationStateChangedEventHandler(this.OnGraphicElementAnimationStateChanged);
                    this.SetupListChangeEvent();
                }
            }
            return true;
        }

        public override void Uninitialize()
        {
            if (this.m_control != null)
            {
                // Takes the same branch test as Initialize. Removing a freshly built delegate
                // works because delegates compare equal by target and method.
                if ((this.m_container != null) && (this.m_container.DesignMode == aaDesignMode.Runtime))
                {
                    ((System.Windows.Forms.ListBox)this.m_control).SelectedIndexChanged -= new EventHandler(this.OnSelectedIndexChanged);
                }
                else
                {
                    this.ParentContainer.GraphicElementAnimationStateChanged -= new aaGraphicElementAnimationStateChangedEventHandler(this.OnGraphicElementAnimationStateChanged);
                    this.RemoveListChangedEvent();
                }
            }
            base.Uninitialize();
        }

        private void LoadLatestVersion(XmlNode node)
        {
            // A missing attribute leaves the current value. XmlConvert.ToBoolean accepts "true",
            // "false", "1" and "0" and throws on anything else. The setters change nothing while
            // no control exists.
            XmlNode namedItem = node.Attributes.GetNamedItem("IntegralHeight");
            if (namedItem != null)
            {
                this.IntegralHeight = XmlConvert.ToBoolean(namedItem.Value);
            }
            namedItem = node.Attributes.GetNamedItem("HorizontalScrollbar");
            if (namedItem != null)
            {
                this.HorizontalScrollbar = XmlConvert.ToBoolean(namedItem.Value);
            }
            this.OnPropsChanged();
        }

        protected override void LoadControlProperties(BinaryReader r, uint graphicVersion)
        {
            // The read order, IntegralHeight then HorizontalScrollbar, must match
            // SaveControlProperties(BinaryWriter). The fields are filled even without a control,
            // so the getters return the loaded values.
            this.m_integralHeight = r.ReadBoolean();
            this.m_horizontalScrollbar = r.ReadBoolean();
            if (this.m_control != null)
            {
                ((System.Windows.Forms.ListBox)this.m_control).IntegralHeight = this.m_integralHeight;
                ((System.Windows.Forms.ListBox)this.m_control).HorizontalScrollbar = this.m_horizontalScrollbar;
                ((System.Windows.Forms.ListBox)this.m_control).DisplayMember = "Caption";
                // When the control has been recreated outside runtime, the new control must be
                // subscribed to the animation's list again and refilled.
                if (this.IsRecreateControl && ((this.m_container != null) && (this.m_container.DesignMode != aaDesignMode.Runtime)))
                {
                    this.SetupListChangeEvent();
                }
            }
        }

        protected override void LoadControlProperties(XmlNode node, uint graphicVersion)
        {
            // Version 0 XML carries no list-box attributes, so nothing is read.
            if (graphicVersion >= 1L)
            {
                this.LoadLatestVersion(node);
            }
        }

        protected override void LoadControlVersion99(BinaryReader r, uint graphicVersion)
        {
            // 0x62 is 98. Versions from 98 up read two booleans, versions 1 to 97 read only
            // IntegralHeight, and version 0 reads nothing here.
            if (graphicVersion >= 0x62L)
            {
                this.LoadVersion99(r, graphicVersion);
            }
            else if (graphicVersion >= 1L)
            {
                this.LoadVersion1(r, graphicVersion);
            }
        }

        private void LoadVersion1(BinaryReader r, uint graphicVersion)
        {
            // The base class's fields come first in the stream, so they are read before this
            // class's boolean.
            base.LoadControlVersion99(r, graphicVersion);
            bool integralHeight = r.ReadBoolean();
            if (this.m_control != null)
            {
                ((System.Windows.Forms.ListBox)this.m_control).IntegralHeight = integralHeight;
                this.OnPropsChanged();
            }
        }

        private void LoadVersion99(BinaryReader r, uint graphicVersion)
        {
            // Stream order is the base data, then IntegralHeight, then HorizontalScrollbar.
            base.LoadControlVersion99(r, graphicVersion);
            bool integralHeight = r.ReadBoolean();
            bool horizontalScrollbar = r.ReadBoolean();
            if (this.m_control != null)
            {
                ((System.Windows.Forms.ListBox)this.m_control).IntegralHeight = integralHeight;
                ((System.Windows.Forms.ListBox)this.m_control).HorizontalScrollbar = horizontalScrollbar;
                this.OnPropsChanged();
            }
        }

        public void UpdateItems(aaListItem[] items)
        {
            // At runtime, the selected value is captured before Items.Clear drops the selection.
            // It is restored afterwards through the SelectedValue setter, which reselects the
            // first item whose value compares equal. For example, if the selected item's value was
            // 5, the first rebuilt item with value 5 becomes selected again.
            object value = null;
            if ((this.m_container != null) && (this.m_container.DesignMode == aaDesignMode.Runtime))
            {
                value = this.Value;
            }
            if (this.m_control != null)
            {
                ((System.Windows.Forms.ListBox)this.m_control).Items.Clear();
            }
            if ((items != null) && (this.m_control != null))
            {
                ((System.Windows.Forms.ListBox)this.m_control).Items.AddRange(items);
            }
            if ((this.m_container != null) && (this.m_container.DesignMode == aaDesignMode.Runtime))
            {
                this.Value = value;
                // A rebuild can change the item count and the first visible row, so both are
                // reported.
                if (base.HasRuntimePropertyMgr)
                {
                    base.RuntimePropertyMgr.OnPropertyValueChanged("Count");
                    base.RuntimePropertyMgr.OnPropertyValueChanged("TopIndex");
                }
            }
            else
            {
                // Outside runtime, the change is reported as a general property change instead.
                this.OnPropsChanged();
            }
        }

        private void NotifyTopIndexChanged()
        {
            // Only reported at runtime and only when a runtime property manager exists.
            if ((this.m_container != null) && ((this.m_container.DesignMode == aaDesignMode.Runtime) && base.HasRuntimePropertyMgr))
            {
                base.RuntimePropertyMgr.OnPropertyValueChanged("TopIndex");
            }
        }

        private void OnAnimationItemListChanged(object sender, EventArgs e)
        {
            // The sender is the animation that raised ItemListChanged; its SortedItems become the
            // control's items.
            this.UpdateItems((sender as aaListBoxAnimation).SortedItems);
        }

        private void OnControlSizeChanged(object sender, EventArgs e)
        {
            this.NotifyTopIndexChanged();
        }

        private void OnControlVScroll(object sender, EventArgs e)
        {
            this.NotifyTopIndexChanged();
        }

        private void OnGraphicElementAnimationStateChanged(aaGraphicElement graphicElement, aaAnimationsState newState)
        {
            // The parent container raises this for every element, so only events about this
            // element rebind the list. Rebinding re-reads the animation, which picks up a replaced
            // animation object.
            if (graphicElement == this)
            {
                this.SetupListChangeEvent();
            }
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Value, SelectedValue and SelectedIndex all come from the control's selection, so all
            // three are reported together.
            if (this.ValueChanged != null)
            {
                this.ValueChanged(this, EventArgs.Empty);
            }
            if (((this.m_container != null) && (this.m_container.DesignMode == aaDesignMode.Runtime)) && base.HasRuntimePropertyMgr)
            {
                base.RuntimePropertyMgr.OnPropertyValueChanged("Value");
                base.RuntimePropertyMgr.OnPropertyValueChanged("SelectedValue");
                base.RuntimePropertyMgr.OnPropertyValueChanged("SelectedIndex");
            }
        }

        protected override void PostFontChange()
        {
            // Each assignment that differs from the current value goes through the setter and
            // reapplies IntegralHeight on the control, so its height is recalculated for the new
            // font. Starting from true, the steps are false, true, then true again (no-op).
            // Starting from false, they are false (no-op), true, then false. Property events are
            // suspended so this toggling is not reported.
            base.SuspendPropertyChangeEvents();
            bool integralHeight = this.IntegralHeight;
            this.IntegralHeight = false;
            this.IntegralHeight = true;
            this.IntegralHeight = integralHeight;
            base.ResumePropertyChangeEvents();
        }

        private void RemoveListChangedEvent()
        {
            // Nothing to detach when no animation was found.
            if (this.m_animationDefault != null)
            {
                this.m_animationDefault.ItemListChanged -= new EventHandler(this.OnAnimationItemListChanged);
            }
        }

        protected override void SaveControlProperties(BinaryWriter w)
        {
            // Needs a live control, because it reads the control directly. The write order must
            // match the binary LoadControlProperties.
            w.Write(((System.Windows.Forms.ListBox)this.m_control).IntegralHeight);
            w.Write(((System.Windows.Forms.ListBox)this.m_control).HorizontalScrollbar);
        }

        protected override void SaveControlProperties(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            // The attributes are written only when the NonLocalizable flag is requested, under the
            // same names LoadLatestVersion reads.
            if ((eFormat & aaXMLFormat.NonLocalizable) != aaXMLFormat.None)
            {
                XmlAttribute newAttr = doc.CreateAttribute("IntegralHeight");
                newAttr.Value = XmlConvert.ToString(this.IntegralHeight);
                node.Attributes.SetNamedItem(newAttr);
                newAttr = doc.CreateAttribute("HorizontalScrollbar");
                newAttr.Value = XmlConvert.ToString(this.HorizontalScrollbar);
                node.Attributes.SetNamedItem(newAttr);
            }
        }

        private void SetupListChangeEvent()
        {
            // Detaching from the old animation first keeps repeated calls from leaving a stale or
            // doubled handler.
            if (this.m_animationDefault != null)
            {
                this.m_animationDefault.ItemListChanged -= new EventHandler(this.OnAnimationItemListChanged);
            }
            this.m_animationDefault = this.Animations[this.RequiredAnimation] as aaListBoxAnimation;
            if (this.m_animationDefault != null)
            {
                // Items are pushed at once, so the control matches the animation before any later
                // change event arrives.
                this.UpdateItems(this.m_animationDefault.SortedItems);
                this.m_animationDefault.ItemListChanged += new EventHandler(this.OnAnimationItemListChanged);
            }
        }

        [Browsable(false), aaRuntimeProperty(true), aaLocalizedDescription("GraphicElement.ListBox.CountDescription")]
        public int Count
        {
            get
            {
                // Without a control the count is 0, not -1.
                if (this.m_control == null)
                {
                    return 0;
                }
                return ((System.Windows.Forms.ListBox)this.m_control).Items.Count;
            }
        }

        [aaLocalizedCategory("Category.Appearance"), DefaultValue(false), aaLocalizedDescription("ListBox.HorizontalScrollbar")]
        public bool HorizontalScrollbar
        {
            get
            {
                // Reads the control when there is one, otherwise the cached field.
                if (this.m_control != null)
                {
                    return ((System.Windows.Forms.ListBox)this.m_control).HorizontalScrollbar;
                }
                return this.m_horizontalScrollbar;
            }
            set
            {
                System.Windows.Forms.ListBox control = this.m_control as System.Windows.Forms.ListBox;
                // Without a control the setter does nothing, and the cached field keeps its
                // previous value.
                if (control != null)
                {
                    bool horizontalScrollbar = control.HorizontalScrollbar;
                    if (value != horizontalScrollbar)
                    {
                        // In design mode the container is told the new and old values before the
                        // control changes.
                        if ((this.m_container != null) && (this.m_container.DesignMode == aaDesignMode.Design))
                        {
                            this.m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.HorizontalScrollbar, value, horizontalScrollbar);
                        }
                        control.HorizontalScrollbar = value;
                        // The field is re-read from the control so that the cache holds what the
                        // control actually took.
                        this.m_horizontalScrollbar = control.HorizontalScrollbar;
                        this.OnPropsChanged();
                    }
                }
            }
        }

        [DefaultValue(true), aaLocalizedDescription("ListBox.IntegralHeight"), aaLocalizedCategory("Category.Appearance")]
        public bool IntegralHeight
        {
            get
            {
                // Reads the control when there is one, otherwise the cached field.
                if (this.m_control != null)
                {
                    return ((System.Windows.Forms.ListBox)this.m_control).IntegralHeight;
                }
                return this.m_integralHeight;
            }
            set
            {
                System.Windows.Forms.ListBox control = this.m_control as System.Windows.Forms.ListBox;
                // Without a control the setter does nothing, and the cached field keeps its
                // previous value.
                if (control != null)
                {
                    bool integralHeight = control.IntegralHeight;
                    if (value != integralHeight)
                    {
                        // In design mode the container is told the new and old values before the
                        // control changes.
                        if ((this.m_container != null) && (this.m_container.DesignMode == aaDesignMode.Design))
                        {
                            this.m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.IntegralHeight, value, integralHeight);
                        }
                        control.IntegralHeight = value;
                        // The field is re-read from the control so that the cache holds what the
                        // control actually took.
                        this.m_integralHeight = control.IntegralHeight;
                        this.OnPropsChanged();
                    }
                }
            }
        }

        public bool IsInputKey(Keys keydata, Keys modifiers)
        {
            // Function keys F1 to F24 and any key held with Shift or Control return false; every
            // other key returns true. For example, Down gives true and Ctrl+Down gives false.
            if (((keydata >= Keys.F1) && (keydata <= Keys.F24)) || (((modifiers & Keys.Shift) == Keys.Shift) || ((modifiers & Keys.Control) == Keys.Control)))
            {
                return false;
            }
            return true;
        }

        [aaRuntimeProperty(true), Browsable(false), aaLocalizedDescription("GraphicElement.ListBox.NewIndexDescription")]
        public int NewIndex
        {
            get
            {
                // Read straight from the animation, with no control or null check.
                return this.m_animationDefault.NewIndex;
            }
        }

        public override aaAnimationType RequiredAnimation
        {
            get
            {
                return aaAnimationType.ListBox;
            }
        }

        [aaRuntimeProperty(true), aaLocalizedDescription("GraphicElement.ListBox.SelectedIndexDescription"), Browsable(false)]
        public int SelectedIndex
        {
            get
            {
                if (this.m_control == null)
                {
                    return -1;
                }
                return ((System.Windows.Forms.ListBox)this.m_control).SelectedIndex;
            }
            set
            {
                if (this.m_control != null)
                {
                    // An out-of-range index is caught and logged as a warning with the item count.
                    // For example, a value of 7 with 3 items leaves the selection as it was.
                    try
                    {
                        ((System.Windows.Forms.ListBox)this.m_control).SelectedIndex = value;
                    }
                    catch
                    {
                        ElleLix.Diagnostics.Logger.LogWarning(string.Format("Control - {0}.SelectedIndex Error: Invalid Index value of {1}.  Number of items={2}", this.Name, value, ((System.Windows.Forms.ListBox)this.m_control).Items.Count));
                    }
                }
            }
        }

        [aaRuntimeProperty(true), aaLocalizedDescription("GraphicElement.ListBox.SelectedValueDescription"), Browsable(false)]
        public object SelectedValue
        {
            get
            {
                if (this.m_control != null)
                {
                    System.Windows.Forms.ListBox control = this.m_control as System.Windows.Forms.ListBox;
                    if (control != null)
                    {
                        int selectedIndex = control.SelectedIndex;
                        // Returns null when nothing is selected, when the list is empty, or when
                        // the selected entry is not an aaListItem.
                        if ((selectedIndex > -1) && (control.Items.Count > 0))
                        {
                            aaListItem item = control.Items[selectedIndex] as aaListItem;
                            if (item != null)
                            {
                                return item.Value;
                            }
                        }
                    }
                }
                return null;
            }
            set
            {
                if (this.m_control != null)
                {
                    aaListItem item = null;
                    System.Windows.Forms.ListBox control = this.m_control as System.Windows.Forms.ListBox;
                    if (control != null)
                    {
                        aaListItem selectedItem = null;
                        int selectedIndex = control.SelectedIndex;
                        if (selectedIndex > -1)
                        {
                            selectedItem = control.Items[selectedIndex] as aaListItem;
                        }
                        // The first item whose value compares equal wins. When nothing matches,
                        // the selection stays as it was.
                        foreach (aaListItem listItem in control.Items)
                        {
                            if (aaWinCCTypeConverter.CompareDotNetValues(listItem.Value, value))
                            {
                                item = listItem;
                                break;
                            }
                        }
                        // The item is assigned only when it differs from the current selection, so
                        // an unchanged value raises no SelectedIndexChanged.
                        if ((item != null) && (item != selectedItem))
                        {
                            control.SelectedItem = item;
                        }
                    }
                }
            }
        }

        [aaRuntimeProperty(true), Browsable(false)]
        public override object Value
        {
            get
            {
                // Value is another name for SelectedValue, so the element's value is the selected
                // item's value.
                return this.SelectedValue;
            }
            set
            {
                this.SelectedValue = value;
            }
        }

        [aaLocalizedDescription("GraphicElement.ListBox.TopIndexDescription"), aaRuntimeProperty(true), Browsable(false)]
        public int TopIndex
        {
            get
            {
                if (this.m_control == null)
                {
                    // Without a control this gives -1, unlike Count, which gives 0.
                    return -1;
                }
                return ((System.Windows.Forms.ListBox)this.m_control).TopIndex;
            }
        }

        public override aaGraphicElementType Type
        {
            get
            {
                return aaGraphicElementType.ListBox;
            }
        }

        /// <summary>
        /// Raised from OnSelectedIndexChanged whenever the control's selection changes.
        /// </summary>
        internal override event EventHandler ValueChanged;

        private class aaScrollListBox : System.Windows.Forms.ListBox
        {
            /// <summary>
            /// The standard Win32 vertical-scroll window message.
            /// </summary>
            private const int WM_VSCROLL = 0x115;

            public event EventHandler OnVScroll;

            protected override void WndProc(ref Message m)
            {
                // The base handler runs first, so TopIndex already reflects the scroll when
                // OnVScroll fires.
                base.WndProc(ref m);
                if ((m.Msg == WM_VSCROLL) && (this.OnVScroll != null))
                {
                    this.OnVScroll(this, EventArgs.Empty);
                }
            }
        }
    }
}
