/*
 * A user control that stacks four expression editors in one table: two bold header rows, each
 * followed by two rows that pair a label with an editor. Each public method forwards to the four
 * editors in the fixed order 1, 2, 3, 4, and slot N of every call maps to editor N. Editors 1 and
 * 2 sit under the first header, and editors 3 and 4 under the second.
 */
namespace ElleLix.Visualization.AnimationEditor {
    using ElleLix.Visualization.GraphicLibrary;
    using System;
    using System.Windows.Forms;

    public partial class aaExpressionEdit4Pack : UserControl {

        public aaExpressionEdit4Pack() {
            // This creates the four editor fields that every other member dereferences, so it must
            // stay the first step of construction.
            InitializeComponent();
            
        }

        /// <summary>
        /// Returns the live child control, not a copy, so setting Expression or calling methods
        /// through it changes what this control shows.
        /// </summary>
        public aaExpressionEdit Expression1 { get { return m_expressionControl1; } }
        public aaExpressionEdit Expression2 { get { return m_expressionControl2; } }
        public aaExpressionEdit Expression3 { get { return m_expressionControl3; } }
        public aaExpressionEdit Expression4 { get { return m_expressionControl4; } }

        /// <summary>
        /// The same editor and animation are passed to all four children; this control keeps no
        /// reference to either.
        /// </summary>
        public void Initialize(IAnimationEditor animationEditor, aaAnimation animation) {
            m_expressionControl1.Initialize(animationEditor, animation);
            m_expressionControl2.Initialize(animationEditor, animation);
            m_expressionControl3.Initialize(animationEditor, animation);
            m_expressionControl4.Initialize(animationEditor, animation);
        }

        public void LoadData(
            aaExpression value1,
            aaExpression value2,
            aaExpression value3,
            aaExpression value4
        ) {
            // Argument order decides row placement: value3 appears under the second header, in the
            // first row below it.
            m_expressionControl1.LoadData(value1);
            m_expressionControl2.LoadData(value2);
            m_expressionControl3.LoadData(value3);
            m_expressionControl4.LoadData(value4);
        }

        public void SaveData(
            aaExpression value1,
            aaExpression value2,
            aaExpression value3,
            aaExpression value4
        ) {
            // Each editor receives the object in the same slot used by LoadData, so passing
            // arguments in a different order here would route an editor's content to another
            // expression.
            m_expressionControl1.SaveData(value1);
            m_expressionControl2.SaveData(value2);
            m_expressionControl3.SaveData(value3);
            m_expressionControl4.SaveData(value4);
        }

        public void UpdateErrorStatus() {
            // Refreshes all four editors even when only one has changed.
            m_expressionControl1.UpdateErrorStatus();
            m_expressionControl2.UpdateErrorStatus();
            m_expressionControl3.UpdateErrorStatus();
            m_expressionControl4.UpdateErrorStatus();
        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e) {
            
        }

        private void m_expressionControl1_Load(object sender, EventArgs e) {
            
        }

        private void m_expressionControl2_Load(object sender, EventArgs e) {
            
        }

        private void m_expressionControl4_Load(object sender, EventArgs e) {
            
        }

        private void m_panelHeader1_Paint(object sender, PaintEventArgs e) {
            
        }

        private void m_panelControl1_Paint(object sender, PaintEventArgs e) {
            
        }

        private void m_labelControl1_Click(object sender, EventArgs e) {
            
        }

        private void m_expressionControl3_Load(object sender, EventArgs e) {
            
        }

        private void m_labelControl2_Click(object sender, EventArgs e) {
            
        }

        private void m_panelControl3_Paint(object sender, PaintEventArgs e) {
            
        }

        private void m_labelControl3_Click(object sender, EventArgs e) {
            
        }

        private void m_panelControl4_Paint(object sender, PaintEventArgs e) {
            
        }

        private void m_labelControl4_Click(object sender, EventArgs e) {
            
        }

        private void m_panelControl2_Paint(object sender, PaintEventArgs e) {
            
        }

        private void m_labelHeader1_Click(object sender, EventArgs e) {
            
        }

        private void m_panelHeader2_Paint(object sender, PaintEventArgs e) {
            
        }

        private void m_labelHeader2_Click(object sender, EventArgs e) {
            
        }
    }
}
