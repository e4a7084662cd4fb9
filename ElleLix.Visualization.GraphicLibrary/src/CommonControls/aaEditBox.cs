using System;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel.Design.Serialization;
using System.Xml;


namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
   /// <summary>
   /// Summary description for aaEditBox.
   /// </summary>
    public class aaEditBox : aaCommonControl, ITextElement, IKeyFilter
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public aaEditBox()
            : base()
        {

        }

        #region Variables

        /// <summary>
        /// The text property.
        /// </summary>
        private string m_strText = String.Empty;

        /// <summary>
        /// Determines whether the edit box has multiple lines.
        /// </summary>
        private bool m_multiline = false;

        /// <summary>
        /// The maximum number of caharacters allowed in the text box.
        /// </summary>
        private int m_maxLength = 0;

        /// <summary>
        /// Determines whether the edit control is read-only
        /// </summary>
        private bool m_readOnly = false;

        // Xml tags
        private const String m_xmlAttr_Text = "Text";
        private const String m_xmlAttr_Multiline = "Multiline";
        private const String m_xmlAttr_ReadOnly = "ReadOnly";
        private const String m_xmlAttr_MaxChars = "MaxChars";

        #endregion


        #region Framework

        /// <summary>
        /// Dispose resources
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
        /// <summary>
        /// Creates a new instance of the control.
        /// </summary>
        /// <returns>The control initialized with default values.</returns>
        protected override System.Windows.Forms.Control CreateControl()
        {
            TextBox ctl = new TextBox();
            // With AutoSize off, the element's bounds decide the control's height instead of its
            // font.
            ctl.AutoSize = false;
            ctl.Multiline = true;
            // A MaxLength of 0 sets no explicit limit of our own on the TextBox.
            ctl.MaxLength = 0;
            ctl.ReadOnly = false;
            ctl.ScrollBars = ScrollBars.Both;

            // when the object is dynamically been created, then we need to inintiaize
            // the member variables to the default value of the newly created instance.
            // Otherwise, the variable would contain the default value used in the last
            // editing.
            if (!m_bLoaded)
            {
                // These lines run only for a new element that has not been loaded. The fields take
                // the TextBox defaults set above, so Multiline starts true and MaxLength starts at
                // 0.
                m_strText = ctl.Text;
                m_multiline = ctl.Multiline;
                m_readOnly = ctl.ReadOnly;
                m_maxLength = ctl.MaxLength;
            }

            return ctl;
        }


        /// <summary>
        /// Gets the animation required by the graphic element.
        /// </summary>
        /// <returns>The required animation type.</returns>
        public override aaAnimationType RequiredAnimation
        {
            get { return aaAnimationType.EditBox; }
        }

        /// <summary>
        /// Gets the type of the graphic element.
        /// </summary>
        /// <returns>The graphic element type.</returns>
        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.Editbox; }
        }

        /// <summary>
        /// Gets and sets the name of the graphic element.
        /// </summary>
        /// <value>The name of the graphic element.</value>
        public override string Name
        {
            get
            {
                return base.Name;
            }

            set
            {
                base.Name = value;
                if ((m_control != null) && (m_container != null))
                {
                    if (m_container.DesignMode == aaDesignMode.DesignModeVisible)
                    {
                        if (m_control.Text == null || m_control.Text.Length == 0)
                        {
                             // An empty box takes the element name as visible text, but only in
                             // visible design mode. Text the user has already entered is never
                             // overwritten.
                             m_strText = m_control.Text = base.Name;
                             OnPropsChanged();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Initialize control.
        /// </summary>
        /// <param name="p_parentContainer"></param>
        /// <param name="p_owningContainer"></param>
        /// <param name="p_sharedAmbientData"></param>
        /// <param name="p_UILess"></param>
        /// <returns>true if control has been successfully initialized else false</returns>
        public override bool Initialize(aaGraphicContainer p_parentContainer,
                            aaGraphicContainer p_owningContainer,
                            aaSharedAmbientData p_sharedAmbientData,
                            bool p_UILess)
        {
            if (base.Initialize(p_parentContainer, p_owningContainer, p_sharedAmbientData, p_UILess) == false)
                return false;

            if ((m_control != null) && (m_container != null))
            {
                if (m_container.DesignMode == aaDesignMode.Runtime)
                {
                    TextBox tb = m_control as TextBox;
                    // Handlers are attached only at runtime, and only when base.Initialize
                    // succeeded.
                    tb.TextChanged += new EventHandler(OnTextChanged);
                    tb.KeyDown += new KeyEventHandler(OnKeyDown);
                }
            }

            return true;
        }


        /// <summary>
        /// Uninitilize control
        /// </summary>
        public override void Uninitialize()
        {
            // remove event handler
            if ((m_control != null) && (m_container != null))
            {
                if (m_container.DesignMode == aaDesignMode.Runtime)
                {
                    TextBox tb = m_control as TextBox;
                    // A new delegate built from the same instance method compares equal, so this
                    // removes the handler attached in Initialize. The condition must match the one
                    // used in Initialize.
                    tb.TextChanged -= new EventHandler(OnTextChanged);
                    tb.KeyDown -= new KeyEventHandler(OnKeyDown);
                }
            }

            // The handlers are detached before the base class tears down the control they use.
            base.Uninitialize();
        }
        #endregion

        #region Text Substitution

        /// <summary>
        /// This methods gets all the tag reference from the element
        /// </summary>
        /// <param name="ReferenceList"></param>
        internal override void GetConfiguredReferences(ref aaReferenceList ReferenceList)
        {
            // The request flags are tested separately, so one request can collect both the text
            // and the base class's tag references.
            if ((ReferenceList.RequestType & TextSubstitutionRequestType.Text) == TextSubstitutionRequestType.Text)
            {
                // Add the text of this edit box
                ReferenceList.AddTextString(Text, this);
            }
            if ((ReferenceList.RequestType & TextSubstitutionRequestType.Tag) == TextSubstitutionRequestType.Tag)
                base.GetConfiguredReferences(ref ReferenceList);
        }


        /// <summary>
        /// Indicate changed for className Attribute properties
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsTextValueChanged
        {
            // The getter always returns false and the setter ignores its value.
            get { return false; }
            set { }
        }


        /// <summary>
        /// Gets and sets the text property of the edit box
        /// </summary>
        [aaLocalizedCategoryAttribute("Category.Text")]
        [aaLocalizedDescription("EditBox.Text")]
        [aaRuntimePropertyAttribute(true)]
        public string Text
        {
            get
            {
                return m_strText;
            }

            set
            {
                if (m_control != null)
                {
                    // Setting the same text again does nothing: there is no undo record, no font
                    // update and no OnPropsChanged.
                    if (m_control.Text != value)
                    {
                        if (m_container != null)
                        {
                            if (m_container.DesignMode == aaDesignMode.DesignModeVisible)
                            {
                                // The new value is passed first and the old one second. This runs
                                // only in visible design mode.
                                m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.ControlText,
                                    value, m_control.Text);
                            }
                        }

                        TextBox tb = m_control as TextBox;
                        if (tb != null)
                        {
                            // Replacing the control's text moves the caret to the start, so the
                            // caret and selection are saved here and restored after the new value
                            // is set.
                            int selStart = tb.SelectionStart;
                            int selLen = tb.SelectionLength;
                            tb.Text = value;
                            m_strText = value;
                            tb.Select(selStart, selLen);

                        }
                        //Added to set Default font name while changing the text
                        UpdateDefaultFont();
                        OnPropsChanged();
                    }
                }
                else
                {
                    // This can happen quite frequently at runtime.  Because of threading
                    // issues, the object could have been newly created and "dirty", even though
                    // it has already been initialized.  All that's happening is that we're
                    // putting the text in the shadow variable to represent the member variable
                    // that will be transferred to the control when it is initialized.
                    m_strText = value;
                }
            }
        }


        /// <summary>
        /// Gets and sets whether the edit box is multiline.
        /// </summary>
        [aaLocalizedCategoryAttribute("Category.Appearance")]
        [aaLocalizedDescription("EditBox.Multiline")]
        [System.ComponentModel.DefaultValue(true)]
        public bool Multiline
        {
            get
            {
                // Use the fact as an already-checked-out dynamically-created control
                // to support scripting
                if (m_control != null)
                    return (m_control as TextBoxBase).Multiline;
                else
                    return m_multiline;
            }

            set
            {
                // When no control exists the value is dropped and the getter returns the last
                // stored field. Text behaves differently.
                TextBoxBase tbBase = m_control as TextBoxBase;
                if (tbBase != null)
                {
                    if (m_container != null)
                    {
                        if (m_container.DesignMode == aaDesignMode.DesignModeVisible)
                        {
                            m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.Multiline,
                                value, tbBase.Multiline);
                        }
                    }

                    tbBase.Multiline = value;
                    m_multiline = tbBase.Multiline;
                    OnPropsChanged();
                }
            }
        }


        /// <summary>
        /// Gets and sets whether the edit control is read-only
        /// </summary>
        [aaLocalizedCategoryAttribute("Category.Appearance")]
        [aaLocalizedDescription("EditBox.ReadOnly")]
        [System.ComponentModel.DefaultValue(false)]
        [aaRuntimePropertyAttribute(true)]
        public bool ReadOnly
        {
            get
            {
                // Use the fact as an already-checked-out dynamically-created control
                // to support scripting
                if (m_control != null)
                    return (m_control as TextBoxBase).ReadOnly;
                else
                    return m_readOnly;
            }

            set
            {
                TextBoxBase tbBase = m_control as TextBoxBase;
                if (tbBase != null)
                {
                    if (m_container != null)
                    {
                        if (m_container.DesignMode == aaDesignMode.DesignModeVisible)
                        {
                            m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.ReadOnly,
                                value, tbBase.ReadOnly);
                        }
                    }

                    tbBase.ReadOnly = value;

                    // Unlike Multiline, ReadOnly is exposed as a runtime property, so subscribers
                    // are told when it changes.
                    RuntimePropertyMgr.OnPropertyValueChanged(m_xmlAttr_ReadOnly);
                    OnPropsChanged();

                    // Save the value away for later use in case we don't remember the configured
                    // value after a Visualization App switch.
                    m_readOnly = tbBase.ReadOnly;
                }
            }
        }


        /// <summary>
        /// Gets and sets the maximum number of characters allowed in the edit box.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int MaxLength
        {
            get
            {
                // Use the fact as an already-checked-out dynamically-created control
                // to support scripting
                if (m_control != null)
                    return (m_control as TextBoxBase).MaxLength;
                else
                    return m_maxLength;
            }

            set
            {
                // Unlike the other setters, this one records no undo and does not call
                // OnPropsChanged. A negative value makes TextBoxBase throw
                // ArgumentOutOfRangeException.
                TextBoxBase tbBase = m_control as TextBoxBase;
                if (tbBase != null)
                {
                    tbBase.MaxLength = value;

                    // Save the value away for later use in case we don't remember the configured
                    // value after a Visualization App switch.
                    m_maxLength = tbBase.MaxLength;
                }
            }
        }

        /// <summary>
        /// Returns true if element has anything to localize.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        internal override bool HasLocalizableText
        {
            get
            {
                return base.HasLocalizableText;
            }
        }
        #endregion

        #region ISupportsValueChanged Members

        /// <summary>
        /// Event to notify when the text of the edit control changes.
        /// </summary>
        internal override event EventHandler ValueChanged;


        /// <summary>
        /// Gets or sets the current value of the aa edit element.
        /// </summary>
        public override Object Value
        {
            // Value and Text are the same string.
            get { return Text; }
            // A null value becomes an empty Text. Anything else is converted to a string and
            // passed through TrimmingSeparator with the current culture's decimal separator before
            // it is assigned.
            set
            //PBI 82691 - Standard Mode - AABulk String Not Processed Correctly By Legacy AA User Input Controls
            { Text = value != null ? ElleLix.Visualization.TextFormatter.StringFormatter.TrimmingSeparator(value.ToString(),
                                                                                                                System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, 0)
                                                            : string.Empty; }
        }

        #endregion

        #region Script Methods

        /// <summary>
        /// Sets the text in the editbox to the contents of the specified file. </summary>
        /// <param name="filename">the file name to load the text from.</param>
        [aaRuntimeMethodAttribute(true)]
        [aaLocalizedDescription("GraphicElement.EditBox.LoadTextDescription")]
        public void LoadText(String filename)
        {
            try
            {
                // Encoding.Default is the system ANSI code page. StreamReader still detects a byte
                // order mark, so a file written by SaveText in UTF-16 reads back correctly.
                StreamReader r = new StreamReader(filename,
                    System.Text.Encoding.Default);
                using (r)
                {
                    Text = r.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file or denied access, is logged and swallowed,
                // and Text keeps its previous value.
                ElleLix.Diagnostics.Logger.LogWarning(
                    string.Format("Error loading text from file {0} in EditBox {1} -{2}",
                        filename, this.Name, ex));
            }
        }


        /// <summary>
        /// Saves the text in the editbox to a file with the specified name. </summary>
        /// <param name="filename">the file name to save the text to.</param>
        [aaRuntimeMethodAttribute(true)]
        [aaLocalizedDescription("GraphicElement.EditBox.SaveTextDescription")]
        public void SaveText(String filename)
        {
            try
            {
                // Passing false overwrites an existing file instead of appending to it.
                // Encoding.Unicode is UTF-16 and writes a byte order mark.
                StreamWriter w = new StreamWriter(filename, false,
                    System.Text.Encoding.Unicode);
                using (w)
                {
                    w.Write(Text);
                }
            }
            catch (Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogWarning(
                    string.Format("Error saving text to file {0} in EditBox {1} -{2}",
                        filename, this.Name, ex));
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Saves control properties to stream.
        /// </summary>
        /// <param name="w">The writer.</param>
        protected override void SaveControlProperties(BinaryWriter w)
        {
            // assumes we've validated that the control exists.
            if (m_control.Text != null)
                w.Write(m_control.Text);
            else
                w.Write(String.Empty);

            // The order here is text, Multiline, ReadOnly, MaxLength, and both binary loaders read
            // in exactly that order. A null Text is written as an empty string because
            // BinaryWriter.Write(string) throws on null.
            w.Write((m_control as TextBoxBase).Multiline);
            w.Write((m_control as TextBoxBase).ReadOnly);
            w.Write((m_control as TextBoxBase).MaxLength);
        }


        /// <summary>
        /// Loads control properties previously saved by SaveControlProperties.
        /// </summary>
        /// <param name="r">The reader.</param>
        /// <param name="graphicVersion">Version of graphic being loaded.</param>
        protected override void LoadControlProperties(BinaryReader r, uint graphicVersion)
        {
            // don't bother checking for control != null, because the control has
            // already been created at least once before a load happens, so we don't
            // have to worry about designer cut/paste or undo/redo or anything
            m_strText = r.ReadString();
            // These reads must follow the order written by SaveControlProperties. Reordering or
            // adding a field breaks every graphic already saved.
            m_multiline = r.ReadBoolean();
            m_readOnly = r.ReadBoolean();
            m_maxLength = r.ReadInt32();

            // at runtime no control is available
            TextBoxBase tbBase = m_control as TextBoxBase;
            if (tbBase != null)
            {
                // These are applied only when a control exists. At runtime only the fields hold
                // the values until the control is created.
                tbBase.Text = m_strText;
                tbBase.Multiline = m_multiline;
                tbBase.ReadOnly = m_readOnly;
                tbBase.MaxLength = m_maxLength;
            }
        }


        /// <summary>
        /// Loads control properties previously saved by SaveControlProperties.
        /// </summary>
        /// <param name="r">The reader.</param>
        /// <param name="graphicVersion">Version of graphic being loaded.</param>
        protected override void LoadControlVersion99(BinaryReader r, uint graphicVersion)
        {
            // first read any potentially-changed values
            base.LoadControlVersion99(r, graphicVersion);

            if (m_control != null)
            {
                // The base class reads its values first, so this element's four values start where
                // the base stopped reading.
                m_control.Text = r.ReadString();
                (m_control as TextBoxBase).Multiline = r.ReadBoolean();
                (m_control as TextBoxBase).ReadOnly = r.ReadBoolean();
                (m_control as TextBoxBase).MaxLength = r.ReadInt32();
                // Overriding base class method since base will use Text property to save text, 
                // not other properties which we support in case script changes it. [VSTS 1298]
                OnPropsChanged();
            }

            // instead, read off stream even if control is null, to keep stream synced
            else
            {
                // The four values are read and discarded when no control exists, so the reader
                // stays aligned for whatever follows in the stream.
                r.ReadString();
                r.ReadBoolean();
                r.ReadBoolean();
                r.ReadInt32();
            }
        }


        /// <summary>
        /// Saves control properties in XML format.
        /// </summary>
        /// <param name="doc">The XmlDocument.</param>
        /// <param name="node">The XmlNode.</param>
        protected override void SaveControlProperties(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            XmlAttribute attr = null;

            // Multiline, ReadOnly and MaxChars come from the live control when it exists, while
            // Text comes from the shadow field.
            if ((eFormat & aaXMLFormat.NonLocalizable) != 0)
            {
                // Multiline
                attr = doc.CreateAttribute(m_xmlAttr_Multiline);
                // XmlConvert writes booleans as lowercase "true" or "false", independent of
                // culture.
                attr.Value = XmlConvert.ToString(Multiline);
                node.Attributes.SetNamedItem(attr);

                // ReadOnly
                attr = doc.CreateAttribute(m_xmlAttr_ReadOnly);
                attr.Value = XmlConvert.ToString(ReadOnly);
                node.Attributes.SetNamedItem(attr);

                // MaxChars
                attr = doc.CreateAttribute(m_xmlAttr_MaxChars);
                attr.Value = XmlConvert.ToString(MaxLength);
                node.Attributes.SetNamedItem(attr);
            }

            // Text is written only for the localizable pass, so it can be translated without
            // touching the layout attributes.
            if ((eFormat & aaXMLFormat.LocalizableText) != 0)
            {
                // Text
                attr = doc.CreateAttribute(m_xmlAttr_Text);
                attr.Value = m_strText;
                node.Attributes.SetNamedItem(attr);
            }
        }


        /// <summary>
        /// Loads control properties previously saved by SaveControlProperties.
        /// </summary>
        /// <param name="node">The XmlNode.</param>
        /// <param name="graphicVersion">Version of graphic being loaded.</param>
        protected override void LoadControlProperties(XmlNode node, uint graphicVersion)
        {
            // A graphic of version 0 loads none of these attributes, and the defaults from
            // CreateControl stay in place.
            if (graphicVersion >= 1)
                LoadLatestVersion(node);
        }


        /// <summary>
        /// Loads the latest XML version of the element.
        /// </summary>
        /// <param name="node"></param>
        private void LoadLatestVersion(XmlNode node)
        {
            // Every attribute is optional, and a missing one leaves the current value alone. A
            // malformed value makes XmlConvert throw FormatException.
            XmlNode attr = node.Attributes.GetNamedItem(m_xmlAttr_ReadOnly);
            if (attr != null)
                ReadOnly = m_readOnly = XmlConvert.ToBoolean(attr.Value);
            attr = node.Attributes.GetNamedItem(m_xmlAttr_Multiline);
            if (attr != null)
                Multiline = m_multiline = XmlConvert.ToBoolean(attr.Value);
            attr = node.Attributes.GetNamedItem(m_xmlAttr_MaxChars);
            if (attr != null)
                MaxLength = m_maxLength = XmlConvert.ToInt32(attr.Value);
            // Text goes through its property setter, which notifies only when the text really
            // changes. The call to OnPropsChanged below makes sure a notification happens either
            // way.
            attr = node.Attributes.GetNamedItem(m_xmlAttr_Text);
            if (attr != null)
                Text = attr.Value;

            // Overriding base class method since base will use Text property to save text, 
            // not other properties which we support in case script changes it. [VSTS 1298]
            OnPropsChanged();
        }


        #endregion


        #region Runtime events

        /// <summary>
        /// Event handler method for changes to the text box text.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        void OnTextChanged(Object sender, EventArgs e)
        {
            // Outside runtime the Text setter already keeps m_strText in step with the control, so
            // copying it here is needed only at runtime.
            if (m_container != null && m_container.DesignMode == aaDesignMode.Runtime)
            {
                // At runtime the text can also be updated independently of the container.
                // Store the changed value immediately so it is available in designer mode
                m_strText = m_control.Text;
            }

            //PBI 82365 - AppServer: C# Script Code - Setting .Value Property on Text Box widget does not animate End User control
            // trigger the event or animation.
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);

            // Set the runtime property value after triggers the animation.
            //    1. Inside the treeview the text tag reference and the value tag reference is same.
            //    2. Order is important, set the text first and then set the value to get the text value in proper format.
            //PBI 82996 - AppServer: In C# Script if the property Value is set and Text is subscribed then the subscribed Text is not updated with latest changes (in sequential order)
            if (null != m_container && m_container.DesignMode == aaDesignMode.Runtime && HasRuntimePropertyMgr)
            {
                RuntimePropertyMgr.OnPropertyValueChanged("Value");
                RuntimePropertyMgr.OnPropertyValueChanged(m_xmlAttr_Text);
            }

        }

        /// <summary>
        /// Event handler method for key down events in the control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        void OnKeyDown(Object sender, KeyEventArgs e)
        {
            // handle control-A
            if (e.Control == true && e.KeyCode == Keys.A)
            {
                // Ctrl+A is handled explicitly so that it selects all text in the box.
                if (m_control != null)
                {
                    (m_control as TextBox).SelectAll();
                }
            }
        }

        /// <summary>
        /// This function ensure that Key Events will be routed correctly
        /// </summary>
        /// <param name="keydata"></param>
        /// <param name="modifiers"></param>
        /// <returns></returns>
        /// <remarks>
        /// This function ensure, 1> Function key should be given to parent control,
        ///                       not to child.
        ///                       2> ctrl+c, ctrl+v of edit control of number input should be care after this.
        ///                             - copy and paste number from numberinput control that time
        ///                             3> should work editor and number input control
        /// </remarks>
        public bool IsInputKey(Keys keydata, Keys modifiers)
        {
            // F1 to F24 are checked first so they always go to the parent, even with Shift or
            // Control held. For example, Ctrl+F5 returns false.
            if (keydata >= Keys.F1 && keydata <= Keys.F24)
            {
                return false;
            }

            // Navigation keys stay with the edit box whatever modifiers are held.
            if (keydata == Keys.Home || keydata == Keys.End ||
                keydata == Keys.PageUp || keydata == Keys.PageDown)
            {
                return true;
            }

            // If Shift is held with a key not listed here, the key falls through to the later
            // checks. Shift+A therefore ends up returning true, so capitals can be typed.
            if ((modifiers & Keys.Shift) == Keys.Shift)
            {
                if (keydata == Keys.ControlKey || keydata == Keys.ShiftKey ||
                    keydata == Keys.Insert || keydata == Keys.Delete)
                {
                    return true;
                }
            }

            // With Control held, only the editing and clipboard keys listed stay in the box. Any
            // other Control combination, such as Ctrl+S, returns false and goes to the parent.
            if ((modifiers & Keys.Control) == Keys.Control)
            {
                if (keydata == Keys.ControlKey || keydata == Keys.ShiftKey ||
                    keydata == Keys.C || keydata == Keys.V || keydata == Keys.X || keydata == Keys.Y ||
                    keydata == Keys.Z || keydata == Keys.A ||
                    keydata == Keys.Insert || keydata == Keys.Delete)
                {
                    return true;
                }
                return false;
            }

            // Plain keys without Control, and Shift combinations that fall through, are handled by
            // the edit box.
            return true;
        }

        #endregion
    }
}
