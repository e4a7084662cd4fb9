/*
 * Wraps a Windows Forms check box as a graphic element with a caption, a flat style and a checked
 * state. Each property reads and writes the hosted control when one exists, and otherwise falls
 * back to private fields, so values set before the control is created are kept. In design mode,
 * the setters report the new and old values to the container before changing the control, then
 * call OnPropsChanged. At runtime, the control's CheckedChanged event drives ValueChanged and
 * runtime property notifications for both Value and Checked. State is saved and loaded in a binary
 * layout (caption, style name, checked flag, in that order) and as XML attributes split between
 * non-localizable and localizable text.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using ElleLix.Diagnostics;
using ElleLix.Visualization.GraphicScriptTypes;

namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
   /// <summary>
   /// aaCheckBox
   /// </summary>
   public class aaCheckBox : aaCommonControl, ITextElement, IKeyFilter
   {
      #region Private Methods

      /// <summary>
      /// Builds the check box with Standard flat style. When the element was not loaded from stored
      /// data, the fallback fields are seeded from the fresh control, so ControlStyle and Checked
      /// give the same answers before and after a control exists.
      /// </summary>
      protected override Control CreateControl()
      {
         CheckBox chkbox = new CheckBox();
         chkbox.FlatStyle = FlatStyle.Standard;
         if (m_bLoaded == false)
         {
            m_controlStyle = aaFlatStyleConverter.ToaaFlatStyle(chkbox.FlatStyle);
            m_checked = chkbox.Checked;
         }
         return chkbox;
      }

      #endregion

      #region Public Methods

      public override aaGraphicElementType Type
      {
         get
         {
            return aaGraphicElementType.CheckBox;
         }
      }

      /// <summary>
      /// Required animation
      /// </summary>
      public override aaAnimationType RequiredAnimation
      {
         get 
         {
            return aaAnimationType.CheckBox;
         }
      }

      internal override event EventHandler ValueChanged;

      public override bool Initialize(aaGraphicContainer p_parentContainer, 
                                      aaGraphicContainer p_owningContainer, 
                                      aaSharedAmbientData p_sharedAmbientData, 
                                      bool p_UILess)
      {
         // A failed base initialization stops here and nothing is wired.
         if (base.Initialize(p_parentContainer, p_owningContainer, p_sharedAmbientData, p_UILess) == false)
         {
             return false;
         }

         // The handler is attached only at runtime, so toggling the box in the designer raises no
         // ValueChanged and no runtime property notifications. Uninitialize removes it under the
         // same condition; delegate equality lets the new EventHandler match the one added here.
         if ((m_control != null) && (m_container != null) && (m_container.DesignMode == aaDesignMode.Runtime))
         {
            ((m_control as CheckBox)).CheckedChanged += new EventHandler(OnCheckedChanged);
         }

         return true;
      }

      public override void Uninitialize()
      {
         if ((m_control != null) && (m_container != null) && (m_container.DesignMode == aaDesignMode.Runtime))
         {
            ((m_control as CheckBox)).CheckedChanged -= new EventHandler(OnCheckedChanged);
         }

         base.Uninitialize();
      }

      public override string Name
      {
         get { return base.Name; }
         set
         {
            base.Name = value;
            // In design mode an element without a caption takes its name as its caption. This
            // calls SetCaption directly, so no container change report and no font update happen,
            // unlike the Caption setter.
            if ((m_container != null) && (m_container.DesignMode == aaDesignMode.Design) && ((string.IsNullOrEmpty(m_strCaption)) == true))
            {
               SetCaption(base.Name);
               OnPropsChanged();
            }
         }
      }

      /// <summary>
      /// Sets the caption.
      /// </summary>
      /// <param name="caption">The caption.</param>
      private void SetCaption(string caption)
      {
         // With no control, the field is left unchanged too, so callers that must keep the value
         // without a control assign m_strCaption themselves, as LoadControlProperties does.
         if (m_control != null)
         {
            m_strCaption = caption;
            // Ampersands are doubled so Windows Forms shows them literally instead of as mnemonic
            // markers; for example "A&B" becomes "A&&B" and displays as "A&B".
            m_control.Text = m_strCaption != null ? m_strCaption.Replace("&", "&&") : string.Empty;
         }
      }
      internal override void GetConfiguredReferences(ref aaReferenceList ReferenceList)
      {
         // RequestType is a flag set, and both branches can run. The Text bit reports the caption,
         // and the Tag bit lets the base class add its own references.
         if ((ReferenceList.RequestType & TextSubstitutionRequestType.Text) != 0)
         {
            ReferenceList.AddTextString(Text, this);
         }

         if ((ReferenceList.RequestType & TextSubstitutionRequestType.Tag) != 0)
         {
            base.GetConfiguredReferences(ref ReferenceList);
         }
      }

      [Browsable(false)]
      public string Text
      {
          get
          {
              return this.Caption;
          }
          set
          {
              this.Caption = value;
          }
      }

      /// <summary>
      /// Always reports false, and assignments are ignored.
      /// </summary>
      [Browsable(false)]
      public bool IsTextValueChanged
      {
          get
          {
              return false;
          }
          set
          {
          }
      }

      /// <summary>
      /// Gets or sets the caption.
      /// </summary>
      [aaLocalizedCategory("Category.Text")]
      [aaLocalizedDescription("CheckBox.Caption")]
      public string Caption
      {
         get
         {
            return m_strCaption;
         }
         set
         {
            // Without a control, the value is only stored: there is no change report, no font
            // update and no OnPropsChanged.
            if (m_control != null)
            {
               if (m_strCaption != value)
               {
                  // The container receives the new value first and the old value second, before
                  // the caption actually changes.
                  if ((m_container != null) && (m_container.DesignMode == aaDesignMode.Design))
                  {
                     m_container.OnGraphicElementPropertyValueChanged(this,
                                                                      aaPropertyName.Caption,
                                                                      value,
                                                                      m_strCaption);
                  }

                  SetCaption(value);

                  // The default font is not recomputed while element data is being saved or
                  // localized content is being applied.
                  if (m_savingGraphicElementData == false && m_settingLocalizedContent == false)
                  {
                      this.UpdateDefaultFont();
                  }

                  OnPropsChanged();
               }
            }
            else
            {
               m_strCaption = value;
            }
         }
      }

      /// <summary>
      /// Gets or sets the control style.
      /// </summary>
      [aaLocalizedCategory("Category.Appearance")]
      [aaLocalizedDescription("CheckBox.ControlStyle")]
      [DefaultValue(aaFlatStyle.ThreeD)]
      public aaFlatStyle ControlStyle
      {
         get
         {
            if (m_control == null)
            {
               return m_controlStyle;
            }

            // The style is read back from the live control, so this reflects whatever style the
            // control currently has.
            return aaFlatStyleConverter.ToaaFlatStyle((this.m_control as ButtonBase).FlatStyle);
         }
         set
         {
            ButtonBase button = m_control as ButtonBase;

            if (button != null)
            {
               aaFlatStyle oldStyle = aaFlatStyleConverter.ToaaFlatStyle(button.FlatStyle);
               if (oldStyle != value)
               {
                  if ((m_container != null) && (m_container.DesignMode == aaDesignMode.Design))
                  {
                     m_container.OnGraphicElementPropertyValueChanged(this,
                                                                      aaPropertyName.ControlStyle,
                                                                      value,
                                                                      oldStyle);
                  }

                  button.FlatStyle = aaFlatStyleConverter.ToFlatStyle(value);
                  // The field is refreshed from the control after the assignment, so it holds the
                  // style the control actually ended up with.
                  m_controlStyle = aaFlatStyleConverter.ToaaFlatStyle(button.FlatStyle);
                  OnPropsChanged();
               }
            }
            else
            {
               m_controlStyle = value;
            }
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether this <see cref="aaCheckBox"/> is checked.
      /// </summary>
      /// <value><c>true</c> if checked; otherwise, <c>false</c>.</value>
      [aaLocalizedCategory("Category.Appearance")]
      [aaLocalizedDescription("CheckBox.Checked")]
      [DefaultValue(false)]
      [aaRuntimePropertyAttribute(true)]
      public bool Checked
      {
         get
         {
            if (m_control == null)
            {
               return m_checked;
            }

            return (m_control as CheckBox).Checked;
         }
         set
         {
            CheckBox chkbox = m_control as CheckBox;

            if (chkbox != null)
            {
               bool oldChecked = chkbox.Checked;
               if (oldChecked != value)
               {
                  if ((m_container != null) && (m_container.DesignMode == aaDesignMode.Design))
                  {
                     m_container.OnGraphicElementPropertyValueChanged(this,
                                                                      aaPropertyName.Checked,
                                                                      value,
                                                                      oldChecked);
                  }

                  chkbox.Checked = value;
                  // The fallback field is kept in step, so Checked still returns this value if the
                  // control is later absent.
                  m_checked = chkbox.Checked;
                  OnPropsChanged();
               }
            }
            else
            {
               m_checked = value;
            }
         }
      }

      /// <summary>
      /// Gets or sets the value.
      /// </summary>
      /// <value>The value.</value>
      
      public override object Value
      {
         get
         {
            return this.Checked;
         }
         set
         {
            bool convertedValue = false;
            try
            {
               // Convert.ToBoolean turns null into false, nonzero numbers into true, and the
               // strings "true" or "false" in any case into the matching value. Input such as
               // "yes" throws; the warning is logged and Checked stays unchanged.
               convertedValue = Convert.ToBoolean(value);
            }
            catch
            {
               Logger.LogWarning(string.Format("Unable to convert {0} to boolean in {1}", value, this.Name));
               return;
            }
            this.Checked = convertedValue;
         }
      }

      /// <summary>
      /// Called when [checked changed].
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
      private void OnCheckedChanged(object sender, EventArgs e)
      {
         // Listeners are told first, then the runtime property manager is notified under both
         // names, because Value and Checked are two views of the same state.
         if (this.ValueChanged != null)
         {
            this.ValueChanged(this, EventArgs.Empty);
         }

         if ((this.m_container != null) && (this.m_container.DesignMode == aaDesignMode.Runtime) && this.HasRuntimePropertyMgr)
         {
            this.RuntimePropertyMgr.OnPropertyValueChanged("Value");
            this.RuntimePropertyMgr.OnPropertyValueChanged(m_xmlAttr_Checked);
         }
      }

      protected override void SaveControlProperties(System.IO.BinaryWriter w)
      {
         // A null caption is written as an empty string, because BinaryWriter cannot write a null
         // string and the reader always expects one here.
         if (m_strCaption != null)
         {
            w.Write(m_strCaption);
         }
         else
         {
            w.Write(string.Empty);
         }
         // The style is stored as the Windows Forms FlatStyle name, not the aaFlatStyle name;
         // LoadControlProperties parses it back as FlatStyle. The three writes must stay in the
         // order the loader reads them.
         w.Write(m_control != null ? (m_control as ButtonBase).FlatStyle.ToString() : aaFlatStyleConverter.ToFlatStyle(m_controlStyle).ToString());
         w.Write(Checked);
      }

      protected override void LoadControlProperties(System.IO.BinaryReader r, uint graphicVersion)
      {
         // The field is assigned before SetCaption so the caption survives even when no control
         // exists yet.
         m_strCaption = r.ReadString();
         SetCaption(m_strCaption);
         // The name is parsed ignoring case. The control is updated directly, with no change
         // reports and no OnPropsChanged.
         FlatStyle flatStyle = (FlatStyle)Enum.Parse(typeof(FlatStyle), r.ReadString(), true);
         m_controlStyle = aaFlatStyleConverter.ToaaFlatStyle(flatStyle);
         m_checked = r.ReadBoolean();
         CheckBox chkbox = m_control as CheckBox;
         if (chkbox != null)
         {
             chkbox.FlatStyle = flatStyle;
             chkbox.Checked = m_checked;
         }
      }

      /// <summary>
      /// The base fields come first in this layout, followed by the same three values in the same
      /// order as the current binary format.
      /// </summary>
      protected override void LoadControlVersion99(System.IO.BinaryReader r, uint graphicVersion)
      {
         base.LoadControlVersion99(r, graphicVersion);
         // Each value is read even when there is no control, so the stream stays positioned for
         // whatever follows; the values are then discarded.
         string strCaption = r.ReadString();
         if (m_control != null)
         {
            SetCaption(strCaption);
         }
         FlatStyle flatStyle = (FlatStyle)Enum.Parse(typeof(FlatStyle), r.ReadString(), true);
         if (m_control != null)
         {
            (m_control as ButtonBase).FlatStyle = flatStyle;
         }
         bool chkbox = r.ReadBoolean();
         if (m_control != null)
         {
            (m_control as CheckBox).Checked = chkbox;
         }
         OnPropsChanged();
      }

      protected override void SaveControlProperties(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
      {
         XmlAttribute attr = null;
         // The format flags can be combined: non-localizable output carries the style and checked
         // state, and localizable text output carries the caption.
         if ((eFormat & aaXMLFormat.NonLocalizable) != 0)
         {
            attr = doc.CreateAttribute(m_xmlAttr_Style);
            attr.Value = ControlStyle.ToString();
            node.Attributes.SetNamedItem(attr);

            attr = doc.CreateAttribute(m_xmlAttr_Checked);
            // XmlConvert writes the lowercase forms "true" or "false", which XmlConvert.ToBoolean
            // reads back.
            attr.Value = XmlConvert.ToString(Checked);
            node.Attributes.SetNamedItem(attr);
         }

         if ((eFormat & aaXMLFormat.LocalizableText) != 0)
         {
            attr = doc.CreateAttribute(m_xmlAttr_Caption);
            attr.Value = Caption;
            node.Attributes.SetNamedItem(attr);
         }
      }

      protected override void LoadControlProperties(XmlNode node, uint graphicVersion)
      {
         // A graphicVersion of 0 loads nothing from XML, so the current property values remain.
         if (graphicVersion >= 1)
         {
            LoadLatestVersion(node);
         }
      }

      private void LoadLatestVersion(XmlNode node)
      {
         // A missing attribute leaves its property as it is. Values go through the public setters,
         // so in design mode each real change is reported to the container.
         XmlNode attr = node.Attributes.GetNamedItem(m_xmlAttr_Style);
         if (attr != null)
         {
            // Unlike the binary loader, this parse is case-sensitive and expects an aaFlatStyle
            // name.
            ControlStyle = (aaFlatStyle)(Enum.Parse(typeof(aaFlatStyle), attr.Value));
         }

         attr = node.Attributes.GetNamedItem(m_xmlAttr_Checked);
         if (attr != null)
         {
            Checked = XmlConvert.ToBoolean(attr.Value);
         }

         attr = node.Attributes.GetNamedItem(m_xmlAttr_Caption);
         if (attr != null)
         {
            this.Caption = attr.Value;
         }

         // Raised once at the end, even when no attribute was present.
         OnPropsChanged();
      }

      #region IKeyFilter Members

      /// <summary>
      /// Function to determine if a given key is an input key.
      /// </summary>
      /// <param name="keydata">The key value to check.</param>
      /// <param name="modifiers">modifiers if any.</param>
      /// <returns>true if it is an input key, false otherwise.</returns>
      public bool IsInputKey(Keys keydata, Keys modifiers)
      {
         // Only Space counts as an input key for toggling the box, whatever the modifiers are.
         if (keydata == Keys.Space)
         {
            return true;
         }

         return false;
      }


      #endregion
      #endregion

      #region Private Members

      /// <summary>
      /// The caption
      /// </summary>
      private string m_strCaption = string.Empty;

      /// <summary>
      /// The control style
      /// </summary>
      private aaFlatStyle m_controlStyle = aaFlatStyle.ThreeD;

      /// <summary>
      /// The checked.
      /// </summary>
      private bool m_checked;

      /// <summary>
      /// This variable indicates whether the current graphic element data is being saved.
      /// This is used for updated the default font in Caption change.
      /// </summary>
      internal bool m_savingGraphicElementData;

      /// <summary>
      /// This variable indicates whether the current graphic element is set the localized content.
      /// This is used for updated the default font in Caption change.
      /// </summary>
      internal bool m_settingLocalizedContent;


      /// <summary>
      /// The XML attribute caption
      /// </summary>
      private const string m_xmlAttr_Caption = "Caption";

      /// <summary>
      /// The XML attribute style
      /// </summary>
      private const string m_xmlAttr_Style = "ControlStyle";

      /// <summary>
      /// The XML attribute checked
      /// </summary>
      private const string m_xmlAttr_Checked = "Checked";
      #endregion
   }
}
