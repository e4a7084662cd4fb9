/*
 * An expression-editing page for the animation editor, built on a split container. The top pane
 * holds two labels, the expression editor and a border line; the bottom pane holds only a second
 * border line, and layout and text come from resources. The constructor runs InitializeComponent
 * first, because every later step reads or changes the controls it creates. It then locks the
 * splitter and styles both border lines with the theme colour.
 */
using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor;

namespace ElleLix.Visualization.AnimationEditor
{
    public class aaLinearControl : aaAnimationControl
    {
        private System.ComponentModel.IContainer components;

        #region Protected Data Members
        public System.Windows.Forms.SplitContainer m_splitContainer;
        protected System.Windows.Forms.Panel m_topHostPanel;
        protected aaExpressionEdit m_expressionEdit;
        protected System.Windows.Forms.Label m_labelExpression;
        protected System.Windows.Forms.Label m_labelMain;
        public System.Windows.Forms.Panel m_bottomHostPanel;
        private GraphicEditor.ColorPicker.aaCustomBorderPanel m_borderLinePanel2;
        private GraphicEditor.ColorPicker.aaCustomBorderPanel m_borderLinePanel1;

        #endregion

        public aaLinearControl()
        {
            this.InitializeComponent();

            // Sets the bottom minimum so that both pane minimums plus the splitter fill the
            // current Height, e.g. 200 - 25 - 4 = 171, which leaves the splitter no room to move.
            // The value is computed once, from the resource size.
            m_splitContainer.Panel2MinSize = m_splitContainer.Height - m_splitContainer.Panel1MinSize - m_splitContainer.SplitterWidth;

            m_borderLinePanel1.PanelBorderStyle = GraphicEditor.ColorPicker.aaBorderStyle.HorizontalLine;
            m_borderLinePanel1.BorderColor = GraphicEditor.ThemeColor.BorderColor;

            m_borderLinePanel2.PanelBorderStyle = GraphicEditor.ColorPicker.aaBorderStyle.HorizontalLine;
            m_borderLinePanel2.BorderColor = GraphicEditor.ThemeColor.BorderColor;

            m_toolTip.ShowAlways = true;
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElleLix.Visualization.AnimationEditor.aaLinearControl));
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_topHostPanel = new System.Windows.Forms.Panel();
            this.m_borderLinePanel1 = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_expressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_labelExpression = new System.Windows.Forms.Label();
            this.m_labelMain = new System.Windows.Forms.Label();
            this.m_bottomHostPanel = new System.Windows.Forms.Panel();
            this.m_borderLinePanel2 = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_topHostPanel.SuspendLayout();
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
            this.m_splitContainer.Panel1.Controls.Add(this.m_topHostPanel);
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add(this.m_bottomHostPanel);
            this.m_splitContainer.TabStop = false;
            // 
            // m_topHostPanel
            // 
            this.m_topHostPanel.Controls.Add(this.m_borderLinePanel1);
            this.m_topHostPanel.Controls.Add(this.m_expressionEdit);
            this.m_topHostPanel.Controls.Add(this.m_labelExpression);
            this.m_topHostPanel.Controls.Add(this.m_labelMain);
            resources.ApplyResources(this.m_topHostPanel, "m_topHostPanel");
            this.m_topHostPanel.Name = "m_topHostPanel";
            // 
            // m_borderLinePanel1
            // 
            resources.ApplyResources(this.m_borderLinePanel1, "m_borderLinePanel1");
            this.m_borderLinePanel1.Name = "m_borderLinePanel1";
            // 
            // m_expressionEdit
            // 
            resources.ApplyResources(this.m_expressionEdit, "m_expressionEdit");
            this.m_expressionEdit.Expression = "";
            this.m_expressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_expressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_expressionEdit.Name = "m_expressionEdit";
            // 
            // m_labelExpression
            // 
            resources.ApplyResources(this.m_labelExpression, "m_labelExpression");
            this.m_labelExpression.Name = "m_labelExpression";
            // 
            // m_labelMain
            // 
            resources.ApplyResources(this.m_labelMain, "m_labelMain");
            this.m_labelMain.Name = "m_labelMain";
            // 
            // m_bottomHostPanel
            // 
            resources.ApplyResources(this.m_bottomHostPanel, "m_bottomHostPanel");
            this.m_bottomHostPanel.Controls.Add(this.m_borderLinePanel2);
            this.m_bottomHostPanel.Name = "m_bottomHostPanel";
            // 
            // m_borderLinePanel2
            // 
            resources.ApplyResources(this.m_borderLinePanel2, "m_borderLinePanel2");
            this.m_borderLinePanel2.Name = "m_borderLinePanel2";
            // 
            // aaLinearControl
            // 
            this.Controls.Add(this.m_splitContainer);
            resources.ApplyResources(this, "$this");
            this.Name = "aaLinearControl";
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.m_topHostPanel.ResumeLayout(false);
            this.m_topHostPanel.PerformLayout();
            this.m_bottomHostPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
