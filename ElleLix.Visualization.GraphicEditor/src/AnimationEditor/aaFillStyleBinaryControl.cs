/*
 * Implements an editor page for a color-change fill animation driven by a Boolean expression, with
 * a true fill style, a false fill style and the element's own default fill style. Initialize binds
 * the animation and configures the three color buttons; LoadData and LoadGraphicElementData then
 * fill the buttons from the animation and from the element; SaveData and SaveGraphicElementData
 * write them back. Each checkbox, when checked, gives its state its own fill style; when
 * unchecked, that state follows the default button. The splitter position is shared with other
 * editors through the element's SharedAmbientData: it is restored in LoadData and stored by
 * SaveVariables.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.CommonControls;
using ColorPicker = ElleLix.Visualization.GraphicEditor.ColorPicker;
using aaUIComponents = ElleLix.Visualization.GraphicEditor.UIComponents;

namespace ElleLix.Visualization.AnimationEditor
{
   /// <summary>
   /// aaFillStyleBinaryControl derives from aaBinaryControl
   /// </summary>
   public class aaFillStyleBinaryControl : aaBinaryControl
   {
      #region Fields
      /// <summary>
      /// Set only when Initialize receives an aaColorChangeFillAnimation; while null, LoadData,
      /// SaveData and the checkbox handlers do nothing.
      /// </summary>
      private aaColorChangeFillAnimation m_fillAnimation;
      /// <summary>
      /// Taken from the designer panel's host in LoadData and passed to all three color buttons.
      /// </summary>
      private aaGraphicEditorForm m_editorForm;
      /// <summary>
      /// True for an aaGroup that is not an aaPath; such elements hide the default-style column and
      /// never mirror the default into the true or false buttons.
      /// </summary>
      private bool m_isElementGroup;
      /// <summary>
      /// Captured in the Load handler from the animation's element; SaveVariables does nothing
      /// while it is null.
      /// </summary>
      private aaGraphicElement m_GraphicElement;
      /// <summary>
      /// Preferences object stored in the element's shared ambient data under the FillStylePage
      /// key; it carries the splitter distance between editor sessions.
      /// </summary>
      private aaFillStyleBooleanPagePreferences m_FillStyleBooleanPagePreference;
      private System.ComponentModel.IContainer components;
      /// <summary>
      /// Checked means the false state has its own color, which is the inverse of the animation's
      /// FalseColorUseDefault flag.
      /// </summary>
      private System.Windows.Forms.CheckBox m_falseColorDefaultCheckBox;
      /// <summary>
      /// Checked means the true state has its own color, which is the inverse of
      /// TrueColorUseDefault.
      /// </summary>
      private System.Windows.Forms.CheckBox m_trueColorDefaultCheckBox;
      /// <summary>
      /// Shows the graphic element's own fill style, which unchecked true or false buttons copy.
      /// </summary>
      private ColorPicker.aaColorButton m_defaultColorButton;
      private System.Windows.Forms.Label m_elementFillStyleLabel;
      private System.Windows.Forms.Label m_falseLabel;
      private System.Windows.Forms.Label m_trueLabel;
      private ColorPicker.aaColorButton m_falseColorButton;
      private ColorPicker.aaColorButton m_trueColorButton;
      private System.Windows.Forms.Label m_valuesLabel;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Panel panel2;
      private System.Windows.Forms.Panel panel3;
      private System.Windows.Forms.Panel panel9;
      /// <summary>
      /// Sits in column 3 of the layout table between the false panel and the default panel; it is
      /// hidden with the default column for groups.
      /// </summary>
      private System.Windows.Forms.PictureBox pictureBox1;
      private System.Windows.Forms.Label label1;
      #endregion

      #region Constructor
      public aaFillStyleBinaryControl()
      {
         // Creates the designer controls and wires their event handlers; the tooltip below needs
         // m_defaultColorButton to exist first.
         InitializeComponent();

         // localized ToolTips
         m_toolTip.SetToolTip(m_defaultColorButton, aaGraphicEditorResource.GetString("FillStyle.Boolean.HelpText"));

         // Preferences are looked up on Load and not here, because m_fillAnimation is only
         // assigned later by Initialize.
         Load += new EventHandler(aaFillStyleBinaryControl_Load);
      }
      #endregion

      #region Event Handlers

      /// <summary>
      /// Handle event that occurs when control is loaded
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      void aaFillStyleBinaryControl_Load(object sender, EventArgs e)
      {
         // Without an animation there is no element whose shared data can hold the preferences, so
         // the page keeps no splitter preference.
         if (null != m_fillAnimation)
         {
            m_GraphicElement = m_fillAnimation.GraphicElement;
            if (null != m_GraphicElement && null != m_GraphicElement.SharedAmbientData)
            {
               // Reuses a preference object another editor instance already stored, so the
               // splitter position carries over between opens.
               m_FillStyleBooleanPagePreference = m_GraphicElement.SharedAmbientData.GetData((aaSharedAmbientData.aaSharedDataKey)aaSharedAmbientData.aaSharedDataKey.FillStylePage) as aaFillStyleBooleanPagePreferences;
               if (null == m_FillStyleBooleanPagePreference)
               {
                  // On first use, a fresh preference object is created and registered straight
                  // away, so later editors and SaveVariables share the same instance.
                  m_FillStyleBooleanPagePreference = new aaFillStyleBooleanPagePreferences();
                  if (null != m_FillStyleBooleanPagePreference)
                  {
                     m_GraphicElement.SharedAmbientData.SetData((aaSharedAmbientData.aaSharedDataKey)aaSharedAmbientData.aaSharedDataKey.FillStylePage, m_FillStyleBooleanPagePreference);
                  }
               }
            }
         }
      }

      #endregion

      #region Methods

      /// <summary>Initialize</summary>
      /// <remarks>Initialize the editor</remarks>
      /// <param name="animationEditor">pointer to animatino editor object</param>
      /// <param name="animation">pointer to animation object</param>
      public override void Initialize(IAnimationEditor animationEditor,
                                  aaAnimation animation)
      {
         m_animationEditor = animationEditor;
         // Other animation types leave m_fillAnimation unchanged, but they are still passed on to
         // the expression editor below.
         if (null != animation && animation is aaColorChangeFillAnimation)
         {
            m_fillAnimation = animation as aaColorChangeFillAnimation;
         }

         if (null != m_expressionEdit)
         {
            m_expressionEdit.Initialize(animationEditor, animation);
         }

         // Read-only mode blocks every color button and both checkboxes; the expression editor
         // handles its own state through its Initialize call.
         if (animationEditor != null && animationEditor.IsReadOnly)
         {
            if (m_defaultColorButton != null)
            {
               m_defaultColorButton.ReadOnly = true;
            }
            if (m_trueColorButton != null)
            {
               m_trueColorButton.ReadOnly = true;
            }
            if (m_falseColorButton != null)
            {
               m_falseColorButton.ReadOnly = true;
            }
            if (m_falseColorDefaultCheckBox != null)
            {
               m_falseColorDefaultCheckBox.Enabled = false;
            }
            if (m_trueColorDefaultCheckBox != null)
            {
               m_trueColorDefaultCheckBox.Enabled = false;
            }
         }

         bool ColorOnly = false;
         if ((null != animation) && (null != animation.m_graphicElement))
         {
            // Elements derived from aaControlBase accept only plain colors, so the buttons drop
            // transparency and non-color styles for them.
            ColorOnly = (animation.m_graphicElement is aaControlBase);
            // An aaPath is also an aaGroup, so it is excluded explicitly to keep it treated as a
            // single element with a default column.
            m_isElementGroup = ((animation.m_graphicElement is aaGroup) && !(animation.m_graphicElement is aaPath));
         }

         if (null != m_trueColorButton)
         {
            m_trueColorButton.ColorOnly = ColorOnly;
            m_trueColorButton.ShowTransparency = !ColorOnly;
            // The preview is turned off here even though the designer enables it; each of the
            // three buttons gets the same treatment.
            m_trueColorButton.EnablePreview = false;
            // TrueColor style only will allow fill style changes
            m_trueColorButton.FillStyleChange = aaFillStyleChangeType.Fill;
            // Set the "select style" context menu and caption to be animation-specific
            if (null != m_fillAnimation)
            {
               // The resource string is a format pattern whose placeholder receives the
               // animation's display name for the style dialog caption.
               m_trueColorButton.StyleDialogText = string.Format(aaGraphicEditorResource.GetString("StyleDialogCaption.SelectTrueFillStyle"), m_fillAnimation.DisplayName);
            }
         }

         if (null != m_falseColorButton)
         {
            m_falseColorButton.ColorOnly = ColorOnly;
            m_falseColorButton.ShowTransparency = !ColorOnly;
            m_falseColorButton.EnablePreview = false;
            // FalseColor style only will allow fill style changes
            m_falseColorButton.FillStyleChange = aaFillStyleChangeType.Fill;
            // Set the "select style" context menu and caption to be animation-specific
            if (null != m_fillAnimation)
            {
               m_falseColorButton.StyleDialogText = string.Format(aaGraphicEditorResource.GetString("StyleDialogCaption.SelectFalseFillStyle"), m_fillAnimation.DisplayName);
            }
         }

         if (null != m_defaultColorButton)
         {
            m_defaultColorButton.ColorOnly = ColorOnly;
            m_defaultColorButton.ShowTransparency = !ColorOnly;
            m_defaultColorButton.EnablePreview = false;
            // DefaultColor style only will allow fill style changes
            m_defaultColorButton.FillStyleChange = aaFillStyleChangeType.Fill;
            // Set the "select style" context menu and caption to be animation-specific
            if (null != m_fillAnimation)
            {
               m_defaultColorButton.StyleDialogText = string.Format(aaGraphicEditorResource.GetString("StyleDialogCaption.SelectDefaultFillStyle"), m_fillAnimation.DisplayName);
            }
         }

         // A group has no single fill style of its own to show, so the whole default column is
         // hidden, including the label, the separator image and the button.
         if (m_isElementGroup)
         {
            m_defaultColorButton.Visible = false;
            label1.Visible = false;
            m_elementFillStyleLabel.Visible = false;
            pictureBox1.Visible = false;
         }
      }

      /// <summary>LoadGraphicElementData</summary>
      /// <remarks>Load data from graphic element</remarks>
      /// <param name="graphicElement">graphic element</param>
      public override void LoadGraphicElementData(aaGraphicElement graphicElement)
      {
         // Both the animation and the default button are required; without either, no button is
         // touched.
         if ((null != m_fillAnimation) && (null != m_defaultColorButton))
         {
            // Refreshes the animation's DefaultFillStyle from its owner element before it is read
            // on the next line.
            m_fillAnimation.UpdateDefaults();

            // The animation has the ability to update its defaults based on the graphic element which owns it.
            // In that case pass in the owner graphic element and use the animation default
            m_defaultColorButton.FillStyle = m_fillAnimation.DefaultFillStyle;

            if (graphicElement != null)
            {
               // When the element's style enforces its fill color, the default button is disabled,
               // and SaveGraphicElementData then skips writing it back.
               m_defaultColorButton.Enabled = !graphicElement.IsElementStyleFillColorEnforced;
            }

            // For a normal element, an unchecked (use-default) state shows the default fill style.
            // For a group, the default column is hidden, so the unchecked state shows the
            // animation's stored TrueColor or FalseColor.
            if (!m_isElementGroup)
            {
               // Update true or false color if set to use the default color
               if (!m_trueColorDefaultCheckBox.Checked)
               {
                  m_trueColorButton.FillStyle = m_defaultColorButton.FillStyle;
               }
               if (!m_falseColorDefaultCheckBox.Checked)
               {
                  m_falseColorButton.FillStyle = m_defaultColorButton.FillStyle;
               }
            }
            else
            {
               // Update true or false color if set to use the default color
               if (!m_trueColorDefaultCheckBox.Checked)
               {
                  m_trueColorButton.FillStyle = m_fillAnimation.TrueColor;
               }
               if (!m_falseColorDefaultCheckBox.Checked)
               {
                  m_falseColorButton.FillStyle = m_fillAnimation.FalseColor;
               }
            }
         }
      }

      /// <summary>SaveGraphicElementData</summary>
      /// <remarks>Save animation data into object being edited.</remarks>
      /// <param name="graphicElement">graphic element</param>
      public override void SaveGraphicElementData(aaGraphicElement graphicElement)
      {
         // Writes back only when the default button is visible (not a group), has a style and is
         // enabled, meaning it is not enforced by an element style.
         if (!m_isElementGroup && (null != graphicElement) &&
            (null != m_defaultColorButton) && (null != m_defaultColorButton.FillStyle) && m_defaultColorButton.Enabled)
         {
            aaFillStyleData fillStyleData = graphicElement.FillStyleData;
            if (null != fillStyleData)
            {
               // A clone is stored so that later edits on the button do not change the element's
               // fill style object.
               fillStyleData.FillStyle = m_defaultColorButton.FillStyle.Clone();
            }
         }
      }

      /// <summary>LoadData</summary>
      /// <remarks>Load data from animation</remarks>
      public override void LoadData()
      {
         // Nothing is loaded without a fill animation; the splitter preference is skipped as well.
         if (null == m_fillAnimation)
         {
            return;
         }

         //
         // Load the animation data
         //
         if (null != m_expressionEdit)
         {
            m_expressionEdit.LoadData(m_fillAnimation.Expression);
         }

         // All three buttons must exist, because the fallbacks and the checkbox handlers use the
         // default button as well.
         if (null != m_trueColorButton && null != m_falseColorButton && null != m_defaultColorButton)
         {
            // pass form to fill style color selection dialogs in order to open the Element Style Select dialog
            if (m_fillAnimation != null && m_fillAnimation.m_graphicElement != null && m_fillAnimation.m_graphicElement.ParentContainer != null)
            {
               // Assumes the parent container's Host is an aaDesignerPanel; any other host type
               // throws an InvalidCastException here.
               aaUIComponents.aaDesignerPanel designerPanel = (aaUIComponents.aaDesignerPanel)
                     m_fillAnimation.m_graphicElement.ParentContainer.Host;

               m_editorForm = designerPanel.Host;
               m_trueColorButton.EditorForm = m_editorForm;
               m_falseColorButton.EditorForm = m_editorForm;
               m_defaultColorButton.EditorForm = m_editorForm;
            }
            // Assigning Checked raises CheckedChanged when the value changes, and that handler
            // also sets FillStyle and Enabled; the lines below then set both explicitly, so the
            // result does not depend on whether the event fired.
            m_trueColorDefaultCheckBox.Checked = !m_fillAnimation.TrueColorUseDefault;
            m_falseColorDefaultCheckBox.Checked = !m_fillAnimation.FalseColorUseDefault;
            m_trueColorButton.Enabled = m_trueColorDefaultCheckBox.Checked;
            m_falseColorButton.Enabled = m_falseColorDefaultCheckBox.Checked;

            // Fallbacks when the chosen source is null: the true state shows white and the false
            // state shows black. Example: TrueColorUseDefault true with a null DefaultFillStyle
            // gives a white true button.
            if (m_fillAnimation.TrueColorUseDefault)
            {
               if (null != m_fillAnimation.DefaultFillStyle)
               {
                  m_trueColorButton.FillStyle = m_fillAnimation.DefaultFillStyle;
               }
               else
               {
                  // The temporary fill style is disposed right after it is handed to the button.
                  var f = new aaFillStyle(aaColor.White);
                  m_trueColorButton.FillStyle = f;
                  f.Dispose();
                  f = null;
               }
            }
            else
            {
               if (null != m_fillAnimation.TrueColor)
               {
                  m_trueColorButton.FillStyle = m_fillAnimation.TrueColor;
               }
               else
               {
                  var f = new aaFillStyle(aaColor.White);
                  m_trueColorButton.FillStyle = f;
                  f.Dispose();
                  f = null;
               }
            }

            if (m_fillAnimation.FalseColorUseDefault)
            {
               if (null != m_fillAnimation.DefaultFillStyle)
               {
                  m_falseColorButton.FillStyle = m_fillAnimation.DefaultFillStyle;
               }
               else
               {
                  var f = new aaFillStyle(aaColor.Black);
                  m_falseColorButton.FillStyle = f;
                  f.Dispose();
                  f = null;
               }
            }
            else
            {
               if (null != m_fillAnimation.FalseColor)
               {
                  m_falseColorButton.FillStyle = m_fillAnimation.FalseColor;
               }
               else
               {
                  var f = new aaFillStyle(aaColor.Black);
                  m_falseColorButton.FillStyle = f;
                  f.Dispose();
                  f = null;
               }
            }
         }
         // The stored distance is applied only when it is positive; 0 means no position has been
         // saved yet.
         if (null != m_FillStyleBooleanPagePreference)
         {
            int len = m_FillStyleBooleanPagePreference.SplitDistance;
            if (0 < len)
            {
               try
               {
                  // SplitterDistance throws when the value falls outside the container's allowed
                  // range, for example after the control has shrunk; this is logged and not
                  // rethrown, so the data load still finishes.
                  m_splitContainer.SplitterDistance = len;
               }
               catch (System.Exception ex)
               {
                  string globalCachedNamesFailure = String.Format("Error: Fill Style Boolean animation session variable settings failed for the following reason: '{0}'", ex.ToString());
                  ElleLix.Diagnostics.Logger.LogError(globalCachedNamesFailure);
               }
            }
         }

      }

      /// <summary>SaveData</summary>
      /// <remarks>Save animation data</remarks>
      public override void SaveData()
      {
         // Without a fill animation there is nothing to save into.
         if (m_fillAnimation == null)
         {
            return;
         }

         // Fixup color change type as this animation is always colors
         m_fillAnimation.ColorChangeType = aaColorChangeType.aaColorChangeColor;

         //
         // Save the animation data
         //
         if (null != m_expressionEdit)
         {
            m_expressionEdit.SaveData(m_fillAnimation.Expression);
         }

         // Fill styles are cloned so the animation does not share instances with the buttons. Each
         // UseDefault flag is stored as the inverse of its checkbox.
         if (null != m_trueColorButton && null != m_falseColorButton)
         {
            if (null != m_trueColorButton.FillStyle)
            {
               m_fillAnimation.TrueColor = m_trueColorButton.FillStyle.Clone();
            }

            m_fillAnimation.TrueColorUseDefault = !m_trueColorDefaultCheckBox.Checked;

            if (null != m_falseColorButton.FillStyle)
            {
               m_fillAnimation.FalseColor = m_falseColorButton.FillStyle.Clone();
            }
            m_fillAnimation.FalseColorUseDefault = !m_falseColorDefaultCheckBox.Checked;
         }
      }

      /// <summary>
      /// Calls save dialog necessary to save dialog specific variables
      /// </summary>
      public override void SaveVariables()
      {
         // Nothing is stored unless the Load handler found an element; an element without shared
         // data is skipped as well.
         if (null != m_GraphicElement)
         {
            if (null == m_GraphicElement.SharedAmbientData)
            {
               return;
            }
            if (null == m_FillStyleBooleanPagePreference)
            {
               m_FillStyleBooleanPagePreference = new aaFillStyleBooleanPagePreferences();
            }
            if (null != m_FillStyleBooleanPagePreference)
            {
               // The object is registered before SplitDistance is updated; because the same
               // instance is stored, the new distance is still visible through the shared data.
               m_GraphicElement.SharedAmbientData.SetData((aaSharedAmbientData.aaSharedDataKey)aaSharedAmbientData.aaSharedDataKey.FillStylePage, m_FillStyleBooleanPagePreference);
               m_FillStyleBooleanPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
            }
         }
      }

      /// <summary>
      /// Update Expression edit control error status
      /// </summary>
      public override void UpdateErrorStatus()
      {
         // Error display belongs to the expression editor, which is the only part of this page
         // that validates input.
         if (m_expressionEdit != null)
         {
            m_expressionEdit.UpdateErrorStatus();
         }
      }

      #endregion

      #region Event Handlers

      /// <summary>
      /// Every user change to the true button is copied straight into the animation, even before
      /// SaveData runs; the false handler below does the same.
      /// </summary>
      private void m_trueColorButton_FillStyleChanged(object sender, ColorPicker.aaStyleChangedEventArgs e)
      {
         if (m_fillAnimation != null)
         {
            m_fillAnimation.TrueColor = m_trueColorButton.FillStyle.Clone();
         }
      }

      private void m_falseColorButton_FillStyleChanged(object sender, ColorPicker.aaStyleChangedEventArgs e)
      {
         if (m_fillAnimation != null)
         {
            m_fillAnimation.FalseColor = m_falseColorButton.FillStyle.Clone();
         }
      }

      private void m_defaultColorButton_FillStyleChanged(object sender, ColorPicker.aaStyleChangedEventArgs e)
      {
         // Pushes a changed default into each state whose checkbox is unchecked, that is, each
         // state still following the default. Checked states keep their own style.
         if ((null != m_defaultColorButton) && (null != m_defaultColorButton.FillStyle) && (null != m_trueColorButton) && (null != m_falseColorButton))
         {
            // Update true or false color if set to use the default color
            if (!m_trueColorDefaultCheckBox.Checked)
            {
               m_trueColorButton.FillStyle = m_defaultColorButton.FillStyle;
            }
            if (!m_falseColorDefaultCheckBox.Checked)
            {
               m_falseColorButton.FillStyle = m_defaultColorButton.FillStyle;
            }
         }

      }

      /// <summary>
      /// Checking the box restores the animation's stored TrueColor; unchecking it shows the
      /// default style, except for groups. The button stays enabled only while the box is checked.
      /// If the default button has no fill style, nothing changes, including the enabled state.
      /// </summary>
      private void m_trueColorDefaultCheckBox_CheckedChanged(object sender, EventArgs e)
      {
         if (null != m_fillAnimation && null != m_defaultColorButton && (null != m_defaultColorButton.FillStyle) && (null != m_trueColorButton) && (null != m_falseColorButton))
         {
            // Update color if CheckBox is checked
            if (m_trueColorDefaultCheckBox.Checked)
            {
               m_trueColorButton.FillStyle = m_fillAnimation.TrueColor;
            }
            else
            {
               {
                  if (!m_isElementGroup)
                  {
                     m_trueColorButton.FillStyle = m_defaultColorButton.FillStyle;
                  }
               }
            }

            m_trueColorButton.Enabled = m_trueColorDefaultCheckBox.Checked;
         }
      }

      /// <summary>
      /// Same logic as the true checkbox, applied to the false state and FalseColor.
      /// </summary>
      private void m_falseColorDefaultCheckBox_CheckedChanged(object sender, EventArgs e)
      {
         if (null != m_fillAnimation && null != m_defaultColorButton && (null != m_defaultColorButton.FillStyle) && (null != m_trueColorButton) && (null != m_falseColorButton))
         {
            // Update color if CheckBox is checked
            if (m_falseColorDefaultCheckBox.Checked)
            {
               m_falseColorButton.FillStyle = m_fillAnimation.FalseColor;
            }
            else
            {
               {
                  if (!m_isElementGroup)
                  {
                     m_falseColorButton.FillStyle = m_defaultColorButton.FillStyle;
                  }
               }
            }

            m_falseColorButton.Enabled = m_falseColorDefaultCheckBox.Checked;
         }
      }
      #endregion

      #region Component Designer generated code

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed</param>
      protected override void Dispose(bool disposing)
      {
         // Disposes the designer components container when it exists, then lets the base class
         // release the inherited controls.
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Required method for Designer support.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaFillStyleBinaryControl));
         this.m_falseColorDefaultCheckBox = new System.Windows.Forms.CheckBox();
         this.m_trueColorDefaultCheckBox = new System.Windows.Forms.CheckBox();
         this.m_defaultColorButton = new ColorPicker.aaColorButton();
         this.m_elementFillStyleLabel = new System.Windows.Forms.Label();
         this.m_falseLabel = new System.Windows.Forms.Label();
         this.m_trueLabel = new System.Windows.Forms.Label();
         this.m_falseColorButton = new ColorPicker.aaColorButton();
         this.m_trueColorButton = new ColorPicker.aaColorButton();
         this.m_valuesLabel = new System.Windows.Forms.Label();
         this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
         this.panel1 = new System.Windows.Forms.Panel();
         this.panel2 = new System.Windows.Forms.Panel();
         this.panel3 = new System.Windows.Forms.Panel();
         this.panel9 = new System.Windows.Forms.Panel();
         this.label1 = new System.Windows.Forms.Label();
         this.pictureBox1 = new System.Windows.Forms.PictureBox();
         this.m_bottomHostPanel.SuspendLayout();
         this.m_splitContainer.Panel1.SuspendLayout();
         this.m_splitContainer.Panel2.SuspendLayout();
         this.m_splitContainer.SuspendLayout();
         this.m_topHostPanel.SuspendLayout();
         this.tableLayoutPanel1.SuspendLayout();
         this.panel1.SuspendLayout();
         this.panel2.SuspendLayout();
         this.panel3.SuspendLayout();
         this.panel9.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
         this.SuspendLayout();
         // 
         // m_bottomHostPanel
         // 
         this.m_bottomHostPanel.Controls.Add(this.tableLayoutPanel1);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
         // 
         // m_splitContainer
         // 
         resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
         // 
         // m_falseColorDefaultCheckBox
         // 
         resources.ApplyResources(this.m_falseColorDefaultCheckBox, "m_falseColorDefaultCheckBox");
         this.m_falseColorDefaultCheckBox.Name = "m_falseColorDefaultCheckBox";
         this.m_falseColorDefaultCheckBox.UseVisualStyleBackColor = true;
         this.m_falseColorDefaultCheckBox.CheckedChanged += new System.EventHandler(this.m_falseColorDefaultCheckBox_CheckedChanged);
         // 
         // m_trueColorDefaultCheckBox
         // 
         resources.ApplyResources(this.m_trueColorDefaultCheckBox, "m_trueColorDefaultCheckBox");
         this.m_trueColorDefaultCheckBox.Name = "m_trueColorDefaultCheckBox";
         this.m_trueColorDefaultCheckBox.UseVisualStyleBackColor = true;
         this.m_trueColorDefaultCheckBox.CheckedChanged += new System.EventHandler(this.m_trueColorDefaultCheckBox_CheckedChanged);
         // 
         // m_defaultColorButton
         // 
         this.m_defaultColorButton.BackColor = System.Drawing.Color.White;
         this.m_defaultColorButton.CellPreview = false;
         this.m_defaultColorButton.Color = System.Drawing.Color.Empty;
         this.m_defaultColorButton.ColorOnly = true;
         this.m_defaultColorButton.DialogResult = System.Windows.Forms.DialogResult.None;
         this.m_defaultColorButton.DrawBorderAllways = true;
         this.m_defaultColorButton.EnablePreview = true;
         this.m_defaultColorButton.FillStyle = null;
         this.m_defaultColorButton.FillStyleChange = aaFillStyleChangeType.Fill;
         this.m_defaultColorButton.Hover = false;
         this.m_defaultColorButton.Image = null;
         resources.ApplyResources(this.m_defaultColorButton, "m_defaultColorButton");
         this.m_defaultColorButton.Name = "m_defaultColorButton";
         this.m_defaultColorButton.ReadOnly = false;
         this.m_defaultColorButton.Selected = false;
         this.m_defaultColorButton.ShowTransparency = false;
         this.m_defaultColorButton.StyleDialogText = "";
         this.m_defaultColorButton.FillStyleChanged += new ColorPicker.aaStyleChangedEventHandler(this.m_defaultColorButton_FillStyleChanged);
         // 
         // m_elementFillStyleLabel
         // 
         resources.ApplyResources(this.m_elementFillStyleLabel, "m_elementFillStyleLabel");
         this.m_elementFillStyleLabel.Name = "m_elementFillStyleLabel";
         // 
         // m_falseLabel
         // 
         resources.ApplyResources(this.m_falseLabel, "m_falseLabel");
         this.m_falseLabel.Name = "m_falseLabel";
         // 
         // m_trueLabel
         // 
         resources.ApplyResources(this.m_trueLabel, "m_trueLabel");
         this.m_trueLabel.Name = "m_trueLabel";
         // 
         // m_falseColorButton
         // 
         this.m_falseColorButton.BackColor = System.Drawing.Color.White;
         this.m_falseColorButton.CellPreview = false;
         this.m_falseColorButton.Color = System.Drawing.Color.Empty;
         this.m_falseColorButton.ColorOnly = true;
         this.m_falseColorButton.DialogResult = System.Windows.Forms.DialogResult.None;
         this.m_falseColorButton.DrawBorderAllways = true;
         this.m_falseColorButton.EnablePreview = true;
         this.m_falseColorButton.FillStyle = null;
         this.m_falseColorButton.FillStyleChange = aaFillStyleChangeType.Fill;
         this.m_falseColorButton.Hover = false;
         this.m_falseColorButton.Image = null;
         resources.ApplyResources(this.m_falseColorButton, "m_falseColorButton");
         this.m_falseColorButton.Name = "m_falseColorButton";
         this.m_falseColorButton.ReadOnly = false;
         this.m_falseColorButton.Selected = false;
         this.m_falseColorButton.ShowTransparency = false;
         this.m_falseColorButton.StyleDialogText = "";
         this.m_falseColorButton.FillStyleChanged += new ColorPicker.aaStyleChangedEventHandler(this.m_falseColorButton_FillStyleChanged);
         // 
         // m_trueColorButton
         // 
         this.m_trueColorButton.BackColor = System.Drawing.Color.White;
         this.m_trueColorButton.CellPreview = false;
         this.m_trueColorButton.Color = System.Drawing.Color.Empty;
         this.m_trueColorButton.ColorOnly = true;
         this.m_trueColorButton.DialogResult = System.Windows.Forms.DialogResult.None;
         this.m_trueColorButton.DrawBorderAllways = true;
         this.m_trueColorButton.EnablePreview = true;
         this.m_trueColorButton.FillStyle = null;
         this.m_trueColorButton.FillStyleChange = aaFillStyleChangeType.Fill;
         this.m_trueColorButton.Hover = false;
         this.m_trueColorButton.Image = null;
         resources.ApplyResources(this.m_trueColorButton, "m_trueColorButton");
         this.m_trueColorButton.Name = "m_trueColorButton";
         this.m_trueColorButton.ReadOnly = false;
         this.m_trueColorButton.Selected = false;
         this.m_trueColorButton.ShowTransparency = false;
         this.m_trueColorButton.StyleDialogText = "";
         this.m_trueColorButton.FillStyleChanged += new ColorPicker.aaStyleChangedEventHandler(this.m_trueColorButton_FillStyleChanged);
         // 
         // m_valuesLabel
         // 
         resources.ApplyResources(this.m_valuesLabel, "m_valuesLabel");
         this.m_valuesLabel.Name = "m_valuesLabel";
         // 
         // tableLayoutPanel1
         // 
         resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
         this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
         this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
         this.tableLayoutPanel1.Controls.Add(this.panel3, 2, 0);
         this.tableLayoutPanel1.Controls.Add(this.panel9, 4, 0);
         this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 3, 0);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         // 
         // panel1
         // 
         this.panel1.Controls.Add(this.m_valuesLabel);
         resources.ApplyResources(this.panel1, "panel1");
         this.panel1.Name = "panel1";
         // 
         // panel2
         // 
         this.panel2.Controls.Add(this.m_trueLabel);
         this.panel2.Controls.Add(this.m_trueColorButton);
         this.panel2.Controls.Add(this.m_trueColorDefaultCheckBox);
         resources.ApplyResources(this.panel2, "panel2");
         this.panel2.Name = "panel2";
         // 
         // panel3
         // 
         this.panel3.Controls.Add(this.m_falseColorDefaultCheckBox);
         this.panel3.Controls.Add(this.m_falseLabel);
         this.panel3.Controls.Add(this.m_falseColorButton);
         resources.ApplyResources(this.panel3, "panel3");
         this.panel3.Name = "panel3";
         // 
         // panel9
         // 
         this.panel9.Controls.Add(this.label1);
         this.panel9.Controls.Add(this.m_defaultColorButton);
         this.panel9.Controls.Add(this.m_elementFillStyleLabel);
         resources.ApplyResources(this.panel9, "panel9");
         this.panel9.Name = "panel9";
         // 
         // label1
         // 
         resources.ApplyResources(this.label1, "label1");
         this.label1.Name = "label1";
         // 
         // pictureBox1
         // 
         this.pictureBox1.BackColor = System.Drawing.SystemColors.ControlText;
         resources.ApplyResources(this.pictureBox1, "pictureBox1");
         this.pictureBox1.Name = "pictureBox1";
         this.pictureBox1.TabStop = false;
         // 
         // aaFillStyleBinaryControl
         // 
         resources.ApplyResources(this, "$this");
         this.Name = "aaFillStyleBinaryControl";
         this.m_bottomHostPanel.ResumeLayout(false);
         this.m_splitContainer.Panel1.ResumeLayout(false);
         this.m_splitContainer.Panel2.ResumeLayout(false);
         this.m_splitContainer.ResumeLayout(false);
         this.m_topHostPanel.ResumeLayout(false);
         this.m_topHostPanel.PerformLayout();
         this.tableLayoutPanel1.ResumeLayout(false);
         this.panel1.ResumeLayout(false);
         this.panel1.PerformLayout();
         this.panel2.ResumeLayout(false);
         this.panel2.PerformLayout();
         this.panel3.ResumeLayout(false);
         this.panel3.PerformLayout();
         this.panel9.ResumeLayout(false);
         this.panel9.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
         this.ResumeLayout(false);
      }

      #endregion
   }
}
