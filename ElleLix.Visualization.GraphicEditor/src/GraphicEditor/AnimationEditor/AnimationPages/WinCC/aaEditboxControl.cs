/*
 * Provides the text-value editing tab for an edit box element, along with the page that hosts it.
 * aaEditboxControl edits the element's text, multiline, read-only and maximum length settings. It
 * also keeps the splitter position of the split container in a preferences object, which is stored
 * in the element's shared ambient data under the edit box preference key. The Load handler fetches
 * that object or creates it, LoadData applies its split distance, and SaveVariables writes the
 * current distance back. aaEditboxPage supplies a single aaEditboxControl under the Text data
 * type.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.CommonControls;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
   /// <summary>
   /// Summary description for aaEditboxControl.
   /// </summary>
   public class aaEditboxControl : WinCCControlTemplate
   {
      #region Member Variables 
      /// <summary>
      /// keep a copy of the graphic element associated with this animation
      /// it gives access to the shared ambient data holding the page preferences
      /// </summary>
      /// 
      aaGraphicElement m_GraphicElement = null;

      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.CheckBox m_chkMultiline;
      private System.Windows.Forms.CheckBox m_chkReadOnly;
      private System.Windows.Forms.CheckBox m_chkMaxLength;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.TextBox m_txtMaxLength;
      private System.Windows.Forms.TextBox m_textControl;
      private System.Windows.Forms.Label label3;

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// Holds the preferences kept in the element's shared ambient data. It stays null until the
      /// Load handler or SaveVariables fetches or creates one.
      /// </summary>
      aaEditBoxControlPagePreferences m_EditBoxControlPagePreference = null;

      #endregion Member Variables

      #region constructors 
      public aaEditboxControl()
      {
         // This call is required by the Windows.Forms Designer.
         InitializeComponent();
         // Adds the ES_NUMBER style to the native window of the max-length box so that only digits
         // can be typed into it. Reading Handle here forces the window to be created early.
         int baseStyle = Win32.GetWindowLong((int)m_txtMaxLength.Handle, (int)Win32.GetWindowLongIndex.GWL_STYLE);
         Win32.SetWindowLong((int)m_txtMaxLength.Handle, (int)Win32.GetWindowLongIndex.GWL_STYLE, baseStyle | (int)Win32.WindowStyleConstants.ES_NUMBER);
         // Callback to be notified when control is loaded
         this.Load += new System.EventHandler(aaEditboxControl_Load);
      }

      /// <summary>
      /// Depends on m_animation being set before the control loads. When it is null,
      /// m_GraphicElement stays null and SaveVariables later does nothing.
      /// </summary>
      private void aaEditboxControl_Load(object sender, System.EventArgs e)
      {
         if (m_animation != null)
         {
            m_GraphicElement = m_animation.GraphicElement;

            if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
            {
               m_EditBoxControlPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.AAENUM_KEY_EDITBOX_PAGE_PREFERENCE) as aaEditBoxControlPagePreferences;

               // When no preferences object is stored yet, a default one is created and stored
               // under the same key so that the next GetData finds it.
               if (m_EditBoxControlPagePreference == null)
               {
                  m_EditBoxControlPagePreference = new aaEditBoxControlPagePreferences();
                  if (m_EditBoxControlPagePreference != null)
                     m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.AAENUM_KEY_EDITBOX_PAGE_PREFERENCE, m_EditBoxControlPagePreference);
               }
            }
         }
      }

      #endregion constructors

      #region aaAnimationBaseControl implementation 

      // call base class, then do customized stuff..
      public override void Initialize(ElleLix.Visualization.AnimationEditor.IAnimationEditor animationEditor, ElleLix.Visualization.GraphicLibrary.aaAnimation animation)
      {
         // The base call runs first so that m_animationEditor is set. In read-only mode the two
         // text boxes become read-only rather than disabled, while the check boxes are disabled.
         base.Initialize(animationEditor, animation);

         if (m_animationEditor != null && m_animationEditor.IsReadOnly)
         {
            m_textControl.ReadOnly = true;
            m_chkMultiline.Enabled = false;
            m_chkReadOnly.Enabled = false;
            m_chkMaxLength.Enabled = false;
            m_txtMaxLength.ReadOnly = true;
         }
      }

      public override void LoadData()
      {
         base.LoadData();
         if (m_EditBoxControlPagePreference != null)
         {
            int nSplitDistance = m_EditBoxControlPagePreference.SplitDistance;

            // Only a positive stored distance is applied. SplitterDistance throws when the value
            // does not fit the container's current size, for example a distance larger than its
            // width, and that failure is only logged.
            if (nSplitDistance > 0)
            {
               try
               {
                  this.m_splitContainer.SplitterDistance = nSplitDistance;
               }
               catch (System.Exception exc)
               {
                  string strMessage = string.Format("Error: EditBox Control animation session variable settings failed for the following reason: '{0}'", exc.ToString());
                  ElleLix.Diagnostics.Logger.LogError(strMessage);
               }
            }
         }
      }

      public override void LoadGraphicElementData(ElleLix.Visualization.GraphicLibrary.aaGraphicElement graphicElement)
      {
         base.LoadGraphicElementData(graphicElement);

         aaEditBox eb = graphicElement as aaEditBox;
         if (eb == null)
            return;

         // An element that is not in CAF state gets all editing controls disabled, and they keep
         // their current contents because nothing is loaded.
         if (eb.ControlState != ControlState.CAF)
         {
            m_textControl.Enabled = false;
            m_chkMultiline.Enabled = false;
            m_chkReadOnly.Enabled = false;
            m_chkMaxLength.Enabled = false;
            m_txtMaxLength.Enabled = false;
            return;  // we're done...
         }

         // set initial control values
         m_textControl.Text = eb.Text;
         m_chkMultiline.Checked = eb.Multiline;
         m_chkReadOnly.Checked = eb.ReadOnly;
         // Any MaxLength of zero or less counts as no limit. For example, MaxLength 0 unchecks the
         // box and disables and clears the field, while 32 checks the box and shows "32".
         m_chkMaxLength.Checked = eb.MaxLength > 0;

         if (m_chkMaxLength.Checked)
         {
            m_txtMaxLength.Enabled = true;
            m_txtMaxLength.Text = eb.MaxLength.ToString();
         }
         else
         {
            m_txtMaxLength.Enabled = false;
            m_txtMaxLength.Clear();
         }
      }

      public override void SaveData()
      {
         base.SaveData();
      }

      public override void SaveVariables()
      {
         // Stores the splitter position only when the Load handler found a graphic element that
         // has shared ambient data. The preferences object is stored under the key again before it
         // is updated, so the key holds this instance.
         if (m_GraphicElement != null)
         {
            if (m_GraphicElement.SharedAmbientData == null)
            {
               return;
            }
            if (m_EditBoxControlPagePreference == null)
            {
               m_EditBoxControlPagePreference = new aaEditBoxControlPagePreferences();
            }

            m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.AAENUM_KEY_EDITBOX_PAGE_PREFERENCE, m_EditBoxControlPagePreference);

            // Now update the shared data reference with current values
            m_EditBoxControlPagePreference.SplitDistance = this.m_splitContainer.SplitterDistance;
         }
      }

      public override void SaveGraphicElementData(ElleLix.Visualization.GraphicLibrary.aaGraphicElement graphicElement)
      {
         base.SaveGraphicElementData(graphicElement);
         aaEditBox eb = graphicElement as aaEditBox;
         if (eb == null)
            return;

         // An element that is not in CAF state is left unchanged, which matches the disabled
         // controls set by LoadGraphicElementData.
         if (eb.ControlState != ControlState.CAF)
            return;// we're done...

         eb.Text = m_textControl.Text;
         eb.Multiline = m_chkMultiline.Checked;
         eb.ReadOnly = m_chkReadOnly.Checked;

         // MaxLength falls back to 0, meaning no limit, when the box is unchecked, when the field
         // is empty, or when the text does not parse. ES_NUMBER keeps typed letters out, but a
         // value too large for int, such as 99999999999, makes int.Parse throw and also saves 0.
         int iMaxLength = 0;

         // Get MaxLength
         if (m_chkMaxLength.Checked && m_txtMaxLength.Text != string.Empty)
         {
            try
            {
               iMaxLength = int.Parse(m_txtMaxLength.Text);
            }
            catch
            {
               iMaxLength = 0;
            }
         }

         eb.MaxLength = iMaxLength;
      }

      #endregion //aaAnimationBaseControl implementation 

      #region IErrorChecker related implementation. 

      public override void UpdateErrorStatus()
      {
         base.UpdateErrorStatus();
      }

      #endregion

      /// <summary>
      /// Keeps the max-length field enabled exactly while its check box is checked. Because it is
      /// wired to CheckedChanged, it also runs when LoadGraphicElementData changes Checked.
      /// </summary>
      private void m_chkMaxLenght_CheckedChanged(object sender, System.EventArgs e)
      {
         m_txtMaxLength.Enabled = m_chkMaxLength.Checked;
      }

      #region Windows Form Designer generated code

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaEditboxControl));
         this.m_chkMultiline = new System.Windows.Forms.CheckBox();
         this.label1 = new System.Windows.Forms.Label();
         this.m_chkReadOnly = new System.Windows.Forms.CheckBox();
         this.m_chkMaxLength = new System.Windows.Forms.CheckBox();
         this.m_txtMaxLength = new System.Windows.Forms.TextBox();
         this.label2 = new System.Windows.Forms.Label();
         this.label3 = new System.Windows.Forms.Label();
         this.m_textControl = new System.Windows.Forms.TextBox();
         this.m_panelHost.SuspendLayout();
         this.m_splitContainer.Panel2.SuspendLayout();
         this.m_splitContainer.SuspendLayout();
         this.SuspendLayout();
         // 
         // m_panelHost
         // 
         this.m_panelHost.Controls.Add(this.m_textControl);
         this.m_panelHost.Controls.Add(this.label3);
         this.m_panelHost.Controls.Add(this.label1);
         this.m_panelHost.Controls.Add(this.m_chkMaxLength);
         this.m_panelHost.Controls.Add(this.m_txtMaxLength);
         this.m_panelHost.Controls.Add(this.m_chkMultiline);
         this.m_panelHost.Controls.Add(this.m_chkReadOnly);
         this.m_panelHost.Controls.Add(this.label2);
         resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
         // 
         // m_chkMultiline
         // 
         resources.ApplyResources(this.m_chkMultiline, "m_chkMultiline");
         this.m_chkMultiline.Name = "m_chkMultiline";
         this.m_chkMultiline.UseVisualStyleBackColor = true;
         // 
         // label1
         // 
         resources.ApplyResources(this.label1, "label1");
         this.label1.Name = "label1";
         // 
         // m_chkReadOnly
         // 
         resources.ApplyResources(this.m_chkReadOnly, "m_chkReadOnly");
         this.m_chkReadOnly.Name = "m_chkReadOnly";
         this.m_chkReadOnly.UseVisualStyleBackColor = true;
         // 
         // m_chkMaxLength
         // 
         resources.ApplyResources(this.m_chkMaxLength, "m_chkMaxLength");
         this.m_chkMaxLength.Name = "m_chkMaxLength";
         this.m_chkMaxLength.UseVisualStyleBackColor = true;
         this.m_chkMaxLength.CheckedChanged += new System.EventHandler(this.m_chkMaxLenght_CheckedChanged);
         //
         // m_txtMaxLength
         // 
         resources.ApplyResources(this.m_txtMaxLength, "m_txtMaxLength");
         this.m_txtMaxLength.Name = "m_txtMaxLength";
         // 
         // label2
         // 
         resources.ApplyResources(this.label2, "label2");
         this.label2.Name = "label2";
         // 
         // label3
         // 
         resources.ApplyResources(this.label3, "label3");
         this.label3.Name = "label3";
         // 
         // m_textControl
         // 
         resources.ApplyResources(this.m_textControl, "m_textControl");
         this.m_textControl.Name = "m_textControl";
         this.HeaderCaption = global::ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("EditBox.TextValue");
         // 
         // aaEditboxControl
         // 
         this.Name = "aaEditboxControl";
         this.ValueCaption = global::ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("EditBox.StringExpression");

         this.m_panelHost.ResumeLayout(false);
         this.m_panelHost.PerformLayout();
         this.m_splitContainer.Panel2.ResumeLayout(false);
         this.m_splitContainer.ResumeLayout(false);
         this.ResumeLayout(false);

      }
      #endregion
   }

   #region aaAnimation tab Page class definition
   /// <summary>
   /// An animation page that offers a single tab: an aaEditboxControl registered for the Text data
   /// type. Each call to GetSupportedTabs builds a new control list with a new control.
   /// </summary>
   public class aaEditboxPage : aaAnimationPage
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;

      public aaEditboxPage()
      {
         InitializeComponent();
      }
      #region aaAnimationPageImplementation
      /// <summary>
      ///  Gets the list of pages supported by the page.
      /// </summary>
      public override ElleLix.Visualization.AnimationEditor.aaAnimationControlList GetSupportedTabs()
      {
         ElleLix.Visualization.AnimationEditor.aaAnimationControlList animControlList = new ElleLix.Visualization.AnimationEditor.aaAnimationControlList();
         animControlList.Add(aaAnimationDataType.Text, new aaEditboxControl());
         return animControlList;
      }
      #endregion
      #region Windows Form Designer generated code

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaEditboxPage));
         this.SuspendLayout();
         resources.ApplyResources(this, "$this");
         this.Name = "aaEditboxPage";
         this.ResumeLayout(false);
      }
      #endregion      
   }
   #endregion //aaAnimation tab Page class definition
}//end namespace 
