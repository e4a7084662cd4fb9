/*
 * A radio-button group graphic element that wraps an aaRadioPanel, with one RadioButton per
 * aaListItem stored in the button's Tag. Layout and ControlStyle read from and write to the panel,
 * and keep cached copies that are returned while no control exists. Outside Runtime mode,
 * Initialize hooks the element's radio-button-group animation so that its sorted item list
 * rebuilds the buttons through UpdateItems, and Uninitialize unhooks it. A change of checked
 * button raises ValueChanged and, at runtime, property notifications. The two style settings
 * persist in a binary format or an XML format.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
#pragma warning disable CS0414
#pragma warning disable CS0169
#pragma warning restore CS0169

namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
   public class aaRadioButtonGroup : aaCommonControl, IaaItemListControl, IKeyFilter
   {

      #region Member Variables
        /// <summary>
        /// The animation whose ItemListChanged this element currently handles; it is kept so the
        /// handler can be detached before re-pointing it and in Uninitialize.
        /// </summary>
        aaRadioButtonGroupAnimation m_animationDefault = null;
        /// <summary>
        /// Attribute names shared by the XML save and LoadLatestVersion; renaming them stops
        /// earlier saved XML from loading these settings.
        /// </summary>
        const string m_xmlAttr_Layout = "Layout";
        const string m_xmlAttr_ControlStyle = "ControlStyle";
        /// <summary>
        /// Cached styles returned when m_control is null; they are refreshed from the panel after
        /// each change and set first by LoadControlProperties.
        /// </summary>
        aaLayoutStyle m_LayoutStyle = aaLayoutStyle.Vertical;
        aaFlatStyle m_controlStyle = aaFlatStyle.ThreeD;
      #endregion

      #region Constructor
      internal aaRadioButtonGroup()
		{			
            m_type = aaGraphicElementType.RadioButtonGroup;
		}
      #endregion

      #region External Properties, Methods, Events
      [aaLocalizedCategoryAttribute("Category.Appearance"),
      aaLocalizedDescriptionAttribute("RadioButton.Layout"),
      DefaultValue(aaLayoutStyle.Vertical)]
        public aaLayoutStyle Layout
        {
            get
            {
                if( m_control == null )
                    return m_LayoutStyle;
                else
                    return (m_control as aaRadioPanel).LayoutStyle;

            }
            // Acts only when a panel exists; otherwise the assignment has no effect and the cache
            // is left as it was.
            set
            {
                aaRadioPanel panel = m_control as aaRadioPanel;

                if (panel != null)
                {
                     // Returning on an unchanged value avoids a needless design-time change record
                     // and OnPropsChanged.
                     if( panel.LayoutStyle == value )
                        return;

                    // This runs before the panel changes, so panel.LayoutStyle still supplies the
                    // old value that goes with the new one.
                    if (m_container != null && (m_container.DesignMode == aaDesignMode.Design))
                    {
                        m_container.OnGraphicElementPropertyValueChanged(
                                                                this,
                                                                aaPropertyName.Layout, 
                                                                value,
                                                                panel.LayoutStyle);
                    }

                    panel.LayoutStyle = value;

                    // The cache is re-read from the panel so that it matches what the panel
                    // actually holds.
                    m_LayoutStyle = panel.LayoutStyle;
                 
                    OnPropsChanged();
              }
            }
        }

        [aaLocalizedCategoryAttribute("Category.Appearance"),
       aaLocalizedDescriptionAttribute("RadioButton.ControlStyle"),
       DefaultValue(aaFlatStyle.ThreeD)]
        public aaFlatStyle ControlStyle
        {
            get
            {
                if (m_control == null)
                    return m_controlStyle;
                else
                    return aaFlatStyleConverter.ToaaFlatStyle((m_control as aaRadioPanel).FlatStyle);
            }
            set
            {
                aaRadioPanel panel = m_control as aaRadioPanel;

                if (panel != null)
                {
                    // The comparison is done in aaFlatStyle terms by converting the panel's
                    // WinForms FlatStyle.
                    aaFlatStyle _flatstyle = aaFlatStyleConverter.ToaaFlatStyle(panel.FlatStyle);

                    if( _flatstyle != value )
                    {
                        if (m_container != null && (m_container.DesignMode == aaDesignMode.Design))
                        {
                            m_container.OnGraphicElementPropertyValueChanged(
                                                                    this,
                                                                    aaPropertyName.ControlStyle,
                                                                    value,
                                                                    _flatstyle);
                        }

                        panel.FlatStyle = aaFlatStyleConverter.ToFlatStyle(value);

                        // The value round-trips through both converters, so the cache holds
                        // whatever the panel accepted, expressed as an aaFlatStyle again.
                        m_controlStyle = aaFlatStyleConverter.ToaaFlatStyle(panel.FlatStyle);
                        
                        OnPropsChanged();
                     }
                }
            }
        }

        [Browsable(false), 
        aaRuntimePropertyAttribute(true),
        aaLocalizedDescriptionAttribute("GraphicElement.RadioGroup.CountDescription")]
        public int Count
        {
            get
            {
                // -1 tells "no control yet" apart from an empty group, which gives 0.
                if (m_control == null)
                    return -1;

                // Counts every child of the panel; UpdateItems adds only RadioButtons there.
                return m_control.Controls.Count;
            }
        }

      /// <summary>
      /// A new panel starts Vertical with Standard flat style; if nothing has been loaded, the
      /// caches are seeded from these defaults, and otherwise the loaded cache values are kept.
      /// </summary>
      protected override Control CreateControl()
		{
            aaRadioPanel panel = new aaRadioPanel();
            panel.LayoutStyle = aaLayoutStyle.Vertical;
            panel.FlatStyle = FlatStyle.Standard;

            if (!m_bLoaded)
            {
                m_LayoutStyle = panel.LayoutStyle;
                m_controlStyle = aaFlatStyleConverter.ToaaFlatStyle(panel.FlatStyle);
            }

            return panel;
		}

        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.RadioButtonGroup; }
        }
        
        /// <summary>
        /// Raised by OnSelectedValueChanged.
        /// </summary>
        internal override event EventHandler ValueChanged;

        public override aaAnimationType RequiredAnimation
        {
            get { return aaAnimationType.RadioButtonGroup; }
        }

        /// <summary>
        /// Value is an alias for SelectedValue, so both share one lookup and one notification path.
        /// </summary>
        public override object Value
        {
           get
           {
              return this.SelectedValue;
           }
           set
           {
              this.SelectedValue = value;
           }
        }


        [Browsable(false), 
         aaRuntimePropertyAttribute(true),
         aaLocalizedDescriptionAttribute("GraphicElement.RadioGroup.SelectedValueDescription")]
        public object SelectedValue
        {
            // Returns the aaListItem.Value of the first checked button, or null when there is no
            // control or no button is checked.
            get
            {
                if (m_control == null)
                    return null;
                // find the value of the selected object
                foreach (RadioButton right in m_control.Controls)
                {
                    if (right.Checked)
                    {
                        return (right.Tag as aaListItem).Value;
                    }
                }
                return null;
            }
            // Finds the checked button and the button whose item equals the value according to
            // CompareDotNetValues, and swaps the check if they differ. Example: A(1) is checked
            // and B(2) is not; setting 2 unchecks A and checks B, and B's CheckedChanged raises
            // the event. Setting 5 unchecks A, finds no match, and raises the event directly.
            // Setting 1 changes nothing and raises no event.
            set
            {
                if (m_control == null)
                    return;

                RadioButton currentSelectButton = null;
                RadioButton selectButton = null;
                aaListItem item = null;

                foreach (RadioButton right in m_control.Controls)
                {
                    item = (right.Tag as aaListItem);
                    if (right.Checked)
                        currentSelectButton = right;
                    // If several items compare equal, the last one wins because the loop keeps
                    // overwriting selectButton.
                    if ( aaWinCCTypeConverter.CompareDotNetValues(item.Value, value) )
                        selectButton = right;
                }

                if(!object.ReferenceEquals(currentSelectButton,selectButton) )
                {
                   if( currentSelectButton != null )
                        currentSelectButton.Checked = false;

                    // Checking a button reports the change through OnCheckedChanged; when nothing
                    // is checked no such event fires, so the change is raised here.
                    if( selectButton != null )
                        selectButton.Checked = true;
                    else
                    OnSelectedValueChanged(); 
                }
            }
        }

        /// <summary>
        /// Returns false if base initialisation fails. In any mode other than Runtime, it
        /// subscribes to animation state changes on the parent container and builds the buttons
        /// from the animation's items at once.
        /// </summary>
        public override bool Initialize(aaGraphicContainer p_parentContainer, 
                                        aaGraphicContainer p_owningContainer, 
                                        aaSharedAmbientData p_sharedAmbientData, 
                                        bool p_UILess)
        {
            if (!base.Initialize(p_parentContainer, p_owningContainer, p_sharedAmbientData, p_UILess))
            {
                return false;
            }

            if (m_container != null && (m_container.DesignMode != aaDesignMode.Runtime))
            {
                ParentContainer.GraphicElementAnimationStateChanged += new aaGraphicElementAnimationStateChangedEventHandler(OnGraphicElementAnimationStateChanged);
                SetupListChangeEvent();
            }

            return (true);
        }

        /// <summary>
        /// Uses the same mode test as Initialize so it undoes exactly what was attached; removing
        /// with a new delegate works because delegates compare by target and method.
        /// </summary>
        public override void Uninitialize()
        {
            if (m_container != null && (m_container.DesignMode != aaDesignMode.Runtime))
            {
                ParentContainer.GraphicElementAnimationStateChanged -= new aaGraphicElementAnimationStateChangedEventHandler(OnGraphicElementAnimationStateChanged);
                RemoveListChangedEvent();
            }

            base.Uninitialize();
        }


        void OnCheckedChanged(object sender, EventArgs e)
        {            
            // since the event is fired when the selected value is 
            // changed from false -> true, and true->false, we will use it
            // when the Checked value is changed to true.
            RadioButton thisRadio = sender as RadioButton;
            if (thisRadio.Checked)
            {
                OnSelectedValueChanged();
            }
        }

        /// <summary>
        /// Notifies both "Value" and "SelectedValue" because one alias reflects the other; the
        /// runtime notifications are sent only in Runtime mode when a property manager exists.
        /// </summary>
        void OnSelectedValueChanged()
        {
            if (ValueChanged != null)
               ValueChanged(this, EventArgs.Empty);

            if (m_container != null && m_container.DesignMode == aaDesignMode.Runtime && HasRuntimePropertyMgr)
            {
                RuntimePropertyMgr.OnPropertyValueChanged("Value");
               RuntimePropertyMgr.OnPropertyValueChanged("SelectedValue");
            }
        }

        /// <summary>
        /// Writes two strings, the layout name and then the WinForms FlatStyle name, which
        /// LoadControlProperties reads back in the same order; m_control must already exist.
        /// </summary>
        protected override void SaveControlProperties(BinaryWriter w)
        {
            w.Write((m_control as aaRadioPanel).LayoutStyle.ToString());
            w.Write((m_control as aaRadioPanel).FlatStyle.ToString());
        }

        /// <summary>
        /// Names are parsed case-insensitively. The caches are set first, so the values survive
        /// even without a panel. When the control is being recreated outside Runtime, the list hook
        /// is set up again so the new panel gets its buttons.
        /// </summary>
        protected override void LoadControlProperties(BinaryReader r, uint graphicVersion)
        {
            m_LayoutStyle = (aaLayoutStyle)Enum.Parse(typeof(aaLayoutStyle), r.ReadString(), true);
            FlatStyle s = (FlatStyle)Enum.Parse(typeof(FlatStyle), r.ReadString(), true);
            m_controlStyle = aaFlatStyleConverter.ToaaFlatStyle(s);
            aaRadioPanel panel = m_control as aaRadioPanel;
            if (panel != null)
            {
                panel.LayoutStyle = m_LayoutStyle;
                panel.FlatStyle = s;

                if (IsRecreateControl)
                {
                    if (m_container != null && m_container.DesignMode != aaDesignMode.Runtime)
                    {
                        SetupListChangeEvent();
                    }
                }
            }
        }

        /// <summary>
        /// The older format reads the base data and then the same two strings, but applies them
        /// only to the panel and leaves the caches untouched.
        /// </summary>
        protected override void LoadControlVersion99(BinaryReader r, uint graphicVersion)
        {
            base.LoadControlVersion99(r, graphicVersion);
            // load the layout style
            string sLayout = r.ReadString();
            if (m_control != null)
            {
                (m_control as aaRadioPanel).LayoutStyle = (aaLayoutStyle)Enum.Parse(typeof(aaLayoutStyle), sLayout, true);
            }

            // This string is read even when m_control is null, so the reader stays positioned for
            // any data that follows.
            FlatStyle s = (FlatStyle)Enum.Parse(typeof(FlatStyle), r.ReadString(), true);

            if (m_control != null)
            {
                (m_control as aaRadioPanel).FlatStyle = s;
            }

            OnPropsChanged();
        }

        /// <summary>
        /// Writes the attributes only when the format includes NonLocalizable. It goes through the
        /// properties, so the values come from the panel or the cache, and ControlStyle is written
        /// as an aaFlatStyle name, unlike the binary save.
        /// </summary>
        protected override void SaveControlProperties(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            XmlAttribute attr = null;
            if ((eFormat & aaXMLFormat.NonLocalizable)!=0)
            {
                attr = doc.CreateAttribute(m_xmlAttr_Layout);
                attr.Value = this.Layout.ToString();
                node.Attributes.SetNamedItem(attr);
                attr = doc.CreateAttribute(m_xmlAttr_ControlStyle);
                attr.Value = this.ControlStyle.ToString();
                node.Attributes.SetNamedItem(attr);
            }
        }

        /// <summary>
        /// Graphic version 0 reads nothing from the XML.
        /// </summary>
        protected override void LoadControlProperties(XmlNode node, uint graphicVersion)
        {
            if (graphicVersion >= 1)
            {
                this.LoadLatestVersion(node);
            }
        }

        /// <summary>
        /// Each attribute is optional and parsed case-sensitively. It is applied through the
        /// property setters, so design-time change records fire and the values take effect only if
        /// a panel exists.
        /// </summary>
        private void LoadLatestVersion(XmlNode node)
        {
            XmlNode attrNode = node.Attributes.GetNamedItem(m_xmlAttr_ControlStyle);
            if (null != attrNode)
            {
                this.ControlStyle = (aaFlatStyle)Enum.Parse(typeof(aaFlatStyle), attrNode.Value);
            }
            attrNode = node.Attributes.GetNamedItem(m_xmlAttr_Layout);
            if (null != attrNode)
            {
                this.Layout = (aaLayoutStyle)Enum.Parse(typeof(aaLayoutStyle), attrNode.Value);
            }
            this.OnPropsChanged();
        }
        /// <summary>
        /// Rebuilds all buttons from items, with one button per item in array order. In Runtime
        /// mode the previous selection is restored by value: the new buttons start unchecked, so a
        /// matching item gets checked and raises the change event, while no match leaves the group
        /// unselected with no event. In other modes OnPropsChanged is called instead.
        /// </summary>
        public void UpdateItems(aaListItem[] items)
        {
            if (m_control == null)
                return;
            // Captured before the old buttons, and their Tags, are disposed.
            object saveValue = this.Value;

            m_control.SuspendLayout();
            // The panel is hidden during the rebuild in Design mode and shown again afterwards.
            if (m_container != null && (m_container.DesignMode == aaDesignMode.Design))
                    m_control.Visible = false;
            // Iterating over a copy is needed because disposing a child removes it from
            // m_control.Controls, which would break enumeration of the live collection.
            foreach (Control control1 in new System.Collections.ArrayList(m_control.Controls))
            {
                if (control1 != null)
                {
                    control1.Dispose();
                }
            }
            m_control.Controls.Clear();
            if (items != null)
            {
                foreach (aaListItem item in items)
                {
                    RadioButton button = new RadioButton();
                    button.Tag = item;
                    string text = item.Caption;
                    if (text == null)
                    {
                        text = string.Empty;
                    }
                    else
                    {
                        // Doubling the ampersand makes WinForms show a literal '&' rather than a
                        // mnemonic underline; "R&D" becomes "R&&D", which displays as "R&D".
                        text = text.Replace("&", "&&");
                    }
                    button.Text = text;
                    (m_control as aaRadioPanel).AddButton(button);
                    button.CheckedChanged += new EventHandler(OnCheckedChanged);
                }
            }
            m_control.ResumeLayout(true);
            if (m_container != null && (m_container.DesignMode == aaDesignMode.Design))
                m_control.Visible = true;
            if (m_container != null && m_container.DesignMode == aaDesignMode.Runtime)
            {
                this.Value = saveValue;
            }
            else
                OnPropsChanged();
        }


        /// <summary>
        /// This event will be called when ItemsSource is changed. The Itemlist is not up-to-date yet
        /// 
        /// We need to call SortedItems to get the latest. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAnimationItemListChanged(object sender, EventArgs e)
        {
            this.UpdateItems((sender as aaRadioButtonGroupAnimation).SortedItems);
        }

        /// <summary>
        /// Detaches from the previous animation first, so repeated calls from Initialize, reloads
        /// and state changes never attach the handler twice. It then looks up the animation for
        /// RequiredAnimation; if one is found, the buttons are rebuilt from its SortedItems before
        /// listening, and if none is found the existing buttons stay as they are.
        /// </summary>
        private void SetupListChangeEvent()
        {
            if (null != m_animationDefault)
            {
                m_animationDefault.ItemListChanged -= new EventHandler(this.OnAnimationItemListChanged);
            }
            m_animationDefault = Animations[RequiredAnimation] as aaRadioButtonGroupAnimation;
            if (null != m_animationDefault)
            {
                this.UpdateItems(m_animationDefault.SortedItems);
                m_animationDefault.ItemListChanged += new EventHandler(this.OnAnimationItemListChanged);
            }
        }

        private void RemoveListChangedEvent()
        {
            if (null != m_animationDefault)
            {
                m_animationDefault.ItemListChanged -= new EventHandler(this.OnAnimationItemListChanged);
            }
        }

        private void OnGraphicElementAnimationStateChanged(aaGraphicElement graphicElement, aaAnimationsState newState)
        {
            // The parent container raises this for any element, so only this element's own state
            // changes are acted on.
            if (Object.ReferenceEquals(graphicElement, this))
            {
                // this is the list change caused by a property change, need resetup the listchange also
                SetupListChangeEvent();
            }
        }

        /// <summary>
        /// Claims no key as an input key, whatever the modifiers.
        /// </summary>
        public bool IsInputKey(Keys keydata, Keys modifiers)
        {
            return false;
        }

      #endregion
   }
}
