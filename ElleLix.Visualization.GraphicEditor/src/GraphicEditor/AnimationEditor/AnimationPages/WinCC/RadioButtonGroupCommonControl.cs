/*
 * Lets the animation editor show and change whether a radio button group element is laid out
 * horizontally or vertically, using two radio buttons. Initialize runs first and disables both
 * buttons when the editor is read-only. LoadGraphicElementData copies the element's layout into
 * the buttons, and SaveGraphicElementData writes the buttons back into the element. Both methods
 * act only on an aaRadioButtonGroup whose ControlState is CAF. For any other state, load disables
 * the buttons and save leaves the element unchanged.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.CommonControls;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
   public class RadioButtonGroupCommonControl : aaAnimationControl
   {
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.RadioButton m_btnHorizontal;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.RadioButton m_btnVertical;

      public RadioButtonGroupCommonControl() : base()
      {
         // This call is required by the Windows.Forms Designer.
         InitializeComponent();
      }

      #region aaAnimationBaseControl members 
      /// <summary>
      /// The base call runs first so that m_animationEditor is set before its read-only flag is
      /// checked. A null editor leaves both buttons enabled.
      /// </summary>
      public  override void Initialize(ElleLix.Visualization.AnimationEditor.IAnimationEditor animationEditor, ElleLix.Visualization.GraphicLibrary.aaAnimation animation)
      {
         base.Initialize(animationEditor, animation);

         if (m_animationEditor != null && m_animationEditor.IsReadOnly)
         {
            m_btnVertical.Enabled =false;
            m_btnHorizontal.Enabled = false;
         }
      }
      public override void LoadGraphicElementData(ElleLix.Visualization.GraphicLibrary.aaGraphicElement graphicElement)
      {
         base.LoadGraphicElementData(graphicElement);

         //cast animation into the correct type

         aaRadioButtonGroup rb = graphicElement as aaRadioButtonGroup;
         if (rb == null)
            return;

         // A group that is not in CAF state gets both buttons disabled, and they keep whatever
         // Checked state they already had, because the layout is never read.
         if (rb.ControlState != ControlState.CAF)
         {
            m_btnHorizontal.Enabled = false;
            m_btnVertical.Enabled = false;
            return;  // we're done...
         }

         // Each button is checked only on an exact layout match, so a layout that is neither value
         // leaves both buttons unchecked.
         m_btnHorizontal.Checked = rb.Layout == aaLayoutStyle.AAENUM_LAYOUT_STYLE_HORIZONTAL;
         m_btnVertical.Checked = rb.Layout == aaLayoutStyle.AAENUM_LAYOUT_STYLE_VERTICAL;

     }
      public override void SaveGraphicElementData(ElleLix.Visualization.GraphicLibrary.aaGraphicElement graphicElement)
      {
         base.SaveGraphicElementData(graphicElement);
         //cast animation into the correct type
         aaRadioButtonGroup rb = graphicElement as aaRadioButtonGroup;
         if (rb == null)
            return;

         if (rb.ControlState != ControlState.CAF)
            return;// we're done...

         // Any state other than Horizontal checked saves Vertical, including the case where
         // neither button is checked.
         if (m_btnHorizontal.Checked)
            rb.Layout = aaLayoutStyle.AAENUM_LAYOUT_STYLE_HORIZONTAL;
         else
            rb.Layout = aaLayoutStyle.AAENUM_LAYOUT_STYLE_VERTICAL;
      }
      #endregion //aaAnimationBaseControl members 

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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RadioButtonGroupCommonControl));
         this.panel1 = new System.Windows.Forms.Panel();
         this.m_btnHorizontal = new System.Windows.Forms.RadioButton();
         this.label1 = new System.Windows.Forms.Label();
         this.m_btnVertical = new System.Windows.Forms.RadioButton();
         this.panel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // panel1
         // 
         this.panel1.Controls.Add(this.m_btnHorizontal);
         this.panel1.Controls.Add(this.label1);
         this.panel1.Controls.Add(this.m_btnVertical);
         resources.ApplyResources(this.panel1, "panel1");
         this.panel1.Name = "panel1";
         // 
         // m_btnHorizontal
         // 
         resources.ApplyResources(this.m_btnHorizontal, "m_btnHorizontal");
         this.m_btnHorizontal.Name = "m_btnHorizontal";
         this.m_btnHorizontal.TabStop = true;
         this.m_btnHorizontal.UseVisualStyleBackColor = true;
         // 
         // label1
         // 
         resources.ApplyResources(this.label1, "label1");
         this.label1.Name = "label1";
         // 
         // m_btnVertical
         // 
         resources.ApplyResources(this.m_btnVertical, "m_btnVertical");
         this.m_btnVertical.Name = "m_btnVertical";
         this.m_btnVertical.TabStop = true;
         this.m_btnVertical.UseVisualStyleBackColor = true;
         // 
         // RadioButtonGroupCommonControl
         // 
         this.Controls.Add(this.panel1);
         resources.ApplyResources(this, "$this");
         this.Name = "RadioButtonGroupCommonControl";
         this.panel1.ResumeLayout(false);
         this.panel1.PerformLayout();
         this.ResumeLayout(false);

      }
      #endregion
   }

}//end namespace 
