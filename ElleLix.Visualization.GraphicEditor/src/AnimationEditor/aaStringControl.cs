/*
 * A string-valued expression page for the animation editor. It uses a split container whose top
 * pane holds two labels, a border line and an expression editor that accepts all attribute types,
 * and whose bottom pane holds a second border line. After InitializeComponent, the constructor
 * locks the splitter and gives both border lines the horizontal-line style and the theme colour.
 * DefaultControl hands the expression editor out for focus.
 */
using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibraryPublic;

namespace ElleLix.Visualization.AnimationEditor
{
    public class aaStringControl : aaAnimationControl
    {
        private System.ComponentModel.IContainer components;

        protected aaExpressionEdit m_expressionEdit;

        // Design
        protected System.Windows.Forms.Panel m_bottomHostPanel;
        private GraphicEditor.ColorPicker.aaCustomBorderPanel m_borderLinePanel2;
        private GraphicEditor.ColorPicker.aaCustomBorderPanel m_borderLinePanel1;
        protected System.Windows.Forms.Label m_labelExpression;
        protected System.Windows.Forms.Label label1;
        protected System.Windows.Forms.SplitContainer m_splitContainer;

        #region Properties

        /// <summary>
        /// Always reports StringData. The setter discards the assigned value, so reading the
        /// property after any assignment still gives StringData.
        /// </summary>
        public aaDataType DataType
        {
            get
            {
                return aaDataType.StringData;
            }
            set
            {
            }
        }

        ///<summary>
        /// Return default control - to set focus
        /// </summary>
        public override Control DefaultControl
        {
            get
            {
                return m_expressionEdit;
            }
        }
        #endregion
        public aaStringControl()
        {
            this.InitializeComponent();
            // Uses the same locking rule as the other split pages: the two minimum sizes plus
            // SplitterWidth equal Height, which leaves the splitter a single position.
            m_splitContainer.Panel2MinSize = m_splitContainer.Height - m_splitContainer.Panel1MinSize - m_splitContainer.SplitterWidth;

            m_borderLinePanel1.PanelBorderStyle = GraphicEditor.ColorPicker.aaBorderStyle.HorizontalLine;
            m_borderLinePanel1.BorderColor = GraphicEditor.ThemeColor.BorderColor;
            m_borderLinePanel2.PanelBorderStyle = GraphicEditor.ColorPicker.aaBorderStyle.HorizontalLine;
            m_borderLinePanel2.BorderColor = GraphicEditor.ThemeColor.BorderColor;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElleLix.Visualization.AnimationEditor.aaStringControl));
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_labelExpression = new System.Windows.Forms.Label();
            this.m_borderLinePanel1 = new GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_expressionEdit = new aaExpressionEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.m_bottomHostPanel = new System.Windows.Forms.Panel();
            this.m_borderLinePanel2 = new GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_bottomHostPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitContainer
            // 
            resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
            this.m_splitContainer.Name = "m_splitContainer";
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.m_labelExpression);
            this.m_splitContainer.Panel1.Controls.Add(this.m_borderLinePanel1);
            this.m_splitContainer.Panel1.Controls.Add(this.m_expressionEdit);
            this.m_splitContainer.Panel1.Controls.Add(this.label1);
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add(this.m_bottomHostPanel);
            this.m_splitContainer.TabStop = false;
            // 
            // m_labelExpression
            // 
            resources.ApplyResources(this.m_labelExpression, "m_labelExpression");
            this.m_labelExpression.Name = "m_labelExpression";
            // 
            // m_borderLinePanel1
            // 
            resources.ApplyResources(this.m_borderLinePanel1, "m_borderLinePanel1");
            this.m_borderLinePanel1.GradientStopPosition = 0;
            this.m_borderLinePanel1.Name = "m_borderLinePanel1";
            // 
            // m_expressionEdit
            // 
            resources.ApplyResources(this.m_expressionEdit, "m_expressionEdit");
            this.m_expressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            this.m_expressionEdit.Expression = "";
            this.m_expressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_expressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_expressionEdit.Name = "m_expressionEdit";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_bottomHostPanel
            // 
            this.m_bottomHostPanel.Controls.Add(this.m_borderLinePanel2);
            resources.ApplyResources(this.m_bottomHostPanel, "m_bottomHostPanel");
            this.m_bottomHostPanel.Name = "m_bottomHostPanel";
            // 
            // m_borderLinePanel2
            // 
            resources.ApplyResources(this.m_borderLinePanel2, "m_borderLinePanel2");
            this.m_borderLinePanel2.GradientStopPosition = 0;
            this.m_borderLinePanel2.Name = "m_borderLinePanel2";
            // 
            // aaStringControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_splitContainer);
            this.Name = "aaStringControl";
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel1.PerformLayout();
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.m_bottomHostPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
