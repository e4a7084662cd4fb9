/*
 * Edits a size animation's expression, value range, percentage range and anchor in a WinForms
 * control built on aaLinearControl. The constructor builds the layout and wires change events.
 * Initialize hands the editor and animation to the base class and to each of the five expression
 * edits. LoadData then copies the animation into the fields, and SaveData copies them back.
 * Changes to a range field or to the Top, Middle or Bottom buttons call ValidateCurrentAnimation
 * on the shared editor, and m_suppressRadioChecked mutes the button events while LoadData sets
 * them.
 */
namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Base editor for size animations. It loads and saves the expression, the value range, the
    /// percentage range and the anchor. SaveData here never writes Direction, so a subclass must
    /// map the radio buttons to a direction.
    /// </summary>
    public class aaSizeLinearControl : ElleLix.Visualization.AnimationEditor.aaLinearControl
    {
        private const int m_defaultPercentMin = 0;
        private const int m_defaultPercentMax = 100;
        /// <summary>
        /// True while LoadData sets the anchor buttons, so those changes made by code do not
        /// trigger validation.
        /// </summary>
        protected bool m_suppressRadioChecked;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The value edits are paired with ValueMin and ValueMax, and the percent edits below with
        /// PercentMin and PercentMax, by both LoadData and SaveData.
        /// </summary>
        protected ElleLix.Visualization.AnimationEditor.aaExpressionEdit m_minValueExpressionEdit;
        protected ElleLix.Visualization.AnimationEditor.aaExpressionEdit m_maxValueExpressionEdit;
        protected ElleLix.Visualization.AnimationEditor.aaExpressionEdit m_minPercent;
        protected ElleLix.Visualization.AnimationEditor.aaExpressionEdit m_maxPercent;
        /// <summary>
        /// Labels 1 to 4 caption the expression edits in table rows 2, 4, 6 and 8, and label 5
        /// captions the anchor row.
        /// </summary>
        protected System.Windows.Forms.Label m_labelControl1;
        protected System.Windows.Forms.Label m_labelControl2;
        protected System.Windows.Forms.Label m_labelControl3;
        protected System.Windows.Forms.Label m_labelControl4;
        protected System.Windows.Forms.Label m_labelHeader1;
        protected System.Windows.Forms.Label m_labelHeader2;
        /// <summary>
        /// Main grid in the bottom host panel, with four columns (4, 133, the rest, 4) and eleven
        /// rows. At the 210 minimum height the fixed rows take 6+17+0+0+20+20+26 = 89, which leaves
        /// 121 for the four 25% rows, about 30 each. That matches the 30-pixel height of each
        /// expression edit.
        /// </summary>
        protected System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Single-row strip of four 100-pixel columns placed in row 10 of the main grid, holding
        /// Top, Middle, Bottom and Origin from left to right.
        /// </summary>
        protected System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        protected System.Windows.Forms.Label m_labelControl5;
        /// <summary>
        /// All four anchor buttons share tableLayoutPanel1 as parent, which is what makes WinForms
        /// keep them mutually exclusive; moving one to another container would break that.
        /// </summary>
        protected System.Windows.Forms.RadioButton m_radioButtonTop;
        protected System.Windows.Forms.RadioButton m_radioButtonMiddle;
        protected System.Windows.Forms.RadioButton m_radioButtonBottom;
        protected System.Windows.Forms.RadioButton m_radioButtonOrigin;
        /// <summary>
        /// Holds only m_labelHeader2 and sits in column 1, row 5 of the main grid.
        /// </summary>
        private System.Windows.Forms.Panel panel1;

        public aaSizeLinearControl()
        {
            this.InitializeComponent();
            // These margins replace the Padding(0) that InitializeComponent sets, so they must run
            // after it.
            this.m_minPercent.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.m_maxPercent.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.m_minValueExpressionEdit.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.m_maxValueExpressionEdit.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            // Every edit to a range field asks the editor to validate the whole animation again.
            this.m_minValueExpressionEdit.ExpressionChanged += new ElleLix.Visualization.AnimationEditor.ExpressionChangedEventHandler(this.m_minValueExpressionEdit_ExpressionChanged);
            this.m_maxValueExpressionEdit.ExpressionChanged += new ElleLix.Visualization.AnimationEditor.ExpressionChangedEventHandler(this.m_maxValueExpressionEdit_ExpressionChanged);
            this.m_minPercent.ExpressionChanged += new ElleLix.Visualization.AnimationEditor.ExpressionChangedEventHandler(this.m_minPercent_ExpressionChanged);
            this.m_maxPercent.ExpressionChanged += new ElleLix.Visualization.AnimationEditor.ExpressionChangedEventHandler(this.m_maxPercent_ExpressionChanged);
            // Top, Middle and Bottom share one handler, which ignores the sender and only triggers
            // revalidation.
            this.m_radioButtonTop.CheckedChanged += new System.EventHandler(this.AnchorRadioButton_CheckedChanged);
            this.m_radioButtonMiddle.CheckedChanged += new System.EventHandler(this.AnchorRadioButton_CheckedChanged);
            this.m_radioButtonBottom.CheckedChanged += new System.EventHandler(this.AnchorRadioButton_CheckedChanged);
        }

        public override void Initialize(ElleLix.Visualization.AnimationEditor.IAnimationEditor animationEditor, ElleLix.Visualization.GraphicLibrary.aaAnimation animation)
        {
            // The base class sets m_animationEditor and m_animation first, and the child edits
            // then share the same editor and animation.
            base.Initialize(animationEditor, animation);
            m_expressionEdit.Initialize(animationEditor, animation);
            this.m_minValueExpressionEdit.Initialize(animationEditor, animation);
            this.m_maxValueExpressionEdit.Initialize(animationEditor, animation);
            this.m_minPercent.Initialize(animationEditor, animation);
            this.m_maxPercent.Initialize(animationEditor, animation);
        }

        public override void LoadData()
        {
            // If the animation is not a size animation, nothing is loaded and the fields keep
            // their designer values.
            ElleLix.Visualization.GraphicLibrary.aaSizeAnimationBase sizeAnimation = m_animation as ElleLix.Visualization.GraphicLibrary.aaSizeAnimationBase;
            if (sizeAnimation == null)
                return;

            // Each edit loads from the same animation property that SaveData writes back to, so
            // reordering a pair here without doing the same in SaveData would cross the fields.
            m_expressionEdit.LoadData(sizeAnimation.Expression);
            this.m_minValueExpressionEdit.LoadData(sizeAnimation.ValueMin);
            this.m_maxValueExpressionEdit.LoadData(sizeAnimation.ValueMax);
            this.m_minPercent.LoadData(sizeAnimation.PercentMin);
            this.m_maxPercent.LoadData(sizeAnimation.PercentMax);

            // Each Checked assignment below raises CheckedChanged, and this flag turns those
            // events into no-ops until it is reset after the if chain.
            this.m_suppressRadioChecked = true;
            // Top covers both the height direction (TopToBottom) and the width direction
            // (LeftToRight), so one control serves both variants.
            if ((sizeAnimation.Direction == ElleLix.Visualization.GraphicLibrary.aaSizeDirectionType.TopToBottom) ||
                (sizeAnimation.Direction == ElleLix.Visualization.GraphicLibrary.aaSizeDirectionType.LeftToRight))
            {
                this.m_radioButtonTop.Checked = true;
            }
            else if ((sizeAnimation.Direction == ElleLix.Visualization.GraphicLibrary.aaSizeDirectionType.MiddleDown) ||
                     (sizeAnimation.Direction == ElleLix.Visualization.GraphicLibrary.aaSizeDirectionType.CenterOutward))
            {
                this.m_radioButtonMiddle.Checked = true;
            }
            else if (sizeAnimation.Direction == ElleLix.Visualization.GraphicLibrary.aaSizeDirectionType.FromOrigin)
            {
                this.m_radioButtonOrigin.Checked = true;
            }
            else
            {
                // default bottom
                this.m_radioButtonBottom.Checked = true;
            }
            // This must be reset after the chain, or later user clicks on the anchor buttons would
            // never reach ValidateCurrentAnimation.
            this.m_suppressRadioChecked = false;

            // disable if read only
            if (m_animationEditor != null && m_animationEditor.IsReadOnly)
            {
                this.m_radioButtonTop.Enabled = false;
                this.m_radioButtonMiddle.Enabled = false;
                this.m_radioButtonBottom.Enabled = false;
                this.m_radioButtonOrigin.Enabled = false;
            }
        }

        /// <summary>
        /// Saves the expression and the two ranges only. Direction is left to subclasses.
        /// </summary>
        public override void SaveData()
        {
            // When the animation is not a size animation, nothing is written and the animation
            // stays unchanged.
            ElleLix.Visualization.GraphicLibrary.aaSizeAnimationBase sizeAnimation = m_animation as ElleLix.Visualization.GraphicLibrary.aaSizeAnimationBase;
            if (sizeAnimation == null)
                return;

            // expression
            m_expressionEdit.SaveData(sizeAnimation.Expression);

            // min and max values
            this.m_minValueExpressionEdit.SaveData(sizeAnimation.ValueMin);
            this.m_maxValueExpressionEdit.SaveData(sizeAnimation.ValueMax);

            // The percent range is written in the same way as the value range, with no check that
            // min is below max.
            this.m_minPercent.SaveData(sizeAnimation.PercentMin);
            this.m_maxPercent.SaveData(sizeAnimation.PercentMax);
        }

        /// <summary>
        /// Each expression edit refreshes its own error display in turn.
        /// </summary>
        public override void UpdateErrorStatus()
        {
            m_expressionEdit.UpdateErrorStatus();
            this.m_minValueExpressionEdit.UpdateErrorStatus();
            this.m_maxValueExpressionEdit.UpdateErrorStatus();
            this.m_minPercent.UpdateErrorStatus();
            this.m_maxPercent.UpdateErrorStatus();
        }

        private void m_maxValueExpressionEdit_ExpressionChanged(object sender, ElleLix.Visualization.AnimationEditor.ExpressionChangedEventArgs e)
        {
            // Before Initialize there is no editor, so a change then is accepted without
            // validation instead of failing.
            if (this.m_animationEditor != null)
            {
                this.m_animationEditor.ValidateCurrentAnimation();
            }
        }

        private void m_minValueExpressionEdit_ExpressionChanged(object sender, ElleLix.Visualization.AnimationEditor.ExpressionChangedEventArgs e)
        {
            if (this.m_animationEditor != null)
            {
                this.m_animationEditor.ValidateCurrentAnimation();
            }
        }

        private void m_minPercent_ExpressionChanged(object sender, ElleLix.Visualization.AnimationEditor.ExpressionChangedEventArgs e)
        {
            if (this.m_animationEditor != null)
            {
                this.m_animationEditor.ValidateCurrentAnimation();
            }
        }

        private void m_maxPercent_ExpressionChanged(object sender, ElleLix.Visualization.AnimationEditor.ExpressionChangedEventArgs e)
        {
            if (this.m_animationEditor != null)
            {
                this.m_animationEditor.ValidateCurrentAnimation();
            }
        }

        /// <summary>
        /// WinForms raises CheckedChanged on both the button being cleared and the one being
        /// checked, so one click can validate twice.
        /// </summary>
        private void AnchorRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.m_suppressRadioChecked)
                return;

            if (this.m_animationEditor != null)
            {
                // to re-evualate the setting validity
                this.m_animationEditor.ValidateCurrentAnimation();
            }
        }

        /// <summary>
        /// Disposes the designer container when there is one, then lets the base control release
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// m_splitContainer, m_topHostPanel and m_bottomHostPanel come from the base class. The
        /// table starts at y 1 and has a minimum height of 210, which is why Panel2MinSize is 211
        /// (1 + 210). The four 25% rows share out the spare height.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_labelHeader1 = new System.Windows.Forms.Label();
            this.m_labelControl1 = new System.Windows.Forms.Label();
            this.m_labelControl3 = new System.Windows.Forms.Label();
            this.m_labelControl4 = new System.Windows.Forms.Label();
            this.m_maxPercent = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_minValueExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_maxValueExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_labelHeader2 = new System.Windows.Forms.Label();
            this.m_minPercent = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_labelControl2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_radioButtonTop = new System.Windows.Forms.RadioButton();
            this.m_radioButtonMiddle = new System.Windows.Forms.RadioButton();
            this.m_radioButtonBottom = new System.Windows.Forms.RadioButton();
            this.m_radioButtonOrigin = new System.Windows.Forms.RadioButton();
            this.m_labelControl5 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_topHostPanel.SuspendLayout();
            this.m_bottomHostPanel.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.Panel2MinSize = 211;
            // 
            // m_labelMain
            // 
            this.m_labelMain.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // m_bottomHostPanel
            // 
            this.m_bottomHostPanel.Controls.Add(this.tableLayoutPanel2);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.tableLayoutPanel2, 0);
            // 
            // m_labelHeader1
            // 
            this.m_labelHeader1.AutoSize = true;
            this.m_labelHeader1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelHeader1.Location = new System.Drawing.Point(7, 6);
            this.m_labelHeader1.Name = "m_labelHeader1";
            this.m_labelHeader1.Size = new System.Drawing.Size(38, 13);
            this.m_labelHeader1.TabIndex = 0;
            this.m_labelHeader1.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("SizeAnimation.Value");
            // 
            // m_labelControl1
            // 
            this.m_labelControl1.AutoSize = true;
            this.m_labelControl1.Location = new System.Drawing.Point(13, 26);
            this.m_labelControl1.Margin = new System.Windows.Forms.Padding(9, 3, 3, 0);
            this.m_labelControl1.Name = "m_labelControl1";
            this.m_labelControl1.Size = new System.Drawing.Size(59, 13);
            this.m_labelControl1.TabIndex = 1;
            this.m_labelControl1.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("SizeAnimation.AtMinSize");
            // 
            // m_labelControl3
            // 
            this.m_labelControl3.AutoSize = true;
            this.m_labelControl3.Location = new System.Drawing.Point(13, 106);
            this.m_labelControl3.Margin = new System.Windows.Forms.Padding(9, 3, 3, 0);
            this.m_labelControl3.Name = "m_labelControl3";
            this.m_labelControl3.Size = new System.Drawing.Size(34, 13);
            this.m_labelControl3.TabIndex = 6;
            this.m_labelControl3.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("SizeAnimation.MinPercentage");
            // 
            // m_labelControl4
            // 
            this.m_labelControl4.AutoSize = true;
            this.m_labelControl4.Location = new System.Drawing.Point(13, 136);
            this.m_labelControl4.Margin = new System.Windows.Forms.Padding(9, 3, 3, 0);
            this.m_labelControl4.Name = "m_labelControl4";
            this.m_labelControl4.Size = new System.Drawing.Size(38, 13);
            this.m_labelControl4.TabIndex = 8;
            this.m_labelControl4.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("SizeAnimation.MaxPercentage");
            // 
            // m_maxPercent
            // 
            this.m_maxPercent.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            this.m_maxPercent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_maxPercent.Expression = "";
            this.m_maxPercent.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_maxPercent.Location = new System.Drawing.Point(137, 133);
            this.m_maxPercent.Margin = new System.Windows.Forms.Padding(0);
            this.m_maxPercent.MinimumSize = new System.Drawing.Size(0, 22);
            this.m_maxPercent.Name = "m_maxPercent";
            this.m_maxPercent.Size = new System.Drawing.Size(459, 30);
            this.m_maxPercent.TabIndex = 9;
            // 
            // m_minValueExpressionEdit
            // 
            this.m_minValueExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            this.m_minValueExpressionEdit.AutoSize = true;
            this.m_minValueExpressionEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_minValueExpressionEdit.Expression = "";
            this.m_minValueExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_minValueExpressionEdit.Location = new System.Drawing.Point(137, 23);
            this.m_minValueExpressionEdit.Margin = new System.Windows.Forms.Padding(0);
            this.m_minValueExpressionEdit.MinimumSize = new System.Drawing.Size(0, 22);
            this.m_minValueExpressionEdit.Name = "m_minValueExpressionEdit";
            this.m_minValueExpressionEdit.Size = new System.Drawing.Size(459, 30);
            this.m_minValueExpressionEdit.TabIndex = 2;
            // 
            // m_maxValueExpressionEdit
            // 
            this.m_maxValueExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            this.m_maxValueExpressionEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_maxValueExpressionEdit.Expression = "";
            this.m_maxValueExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_maxValueExpressionEdit.Location = new System.Drawing.Point(137, 53);
            this.m_maxValueExpressionEdit.Margin = new System.Windows.Forms.Padding(0);
            this.m_maxValueExpressionEdit.MinimumSize = new System.Drawing.Size(0, 22);
            this.m_maxValueExpressionEdit.Name = "m_maxValueExpressionEdit";
            this.m_maxValueExpressionEdit.Size = new System.Drawing.Size(459, 30);
            this.m_maxValueExpressionEdit.TabIndex = 4;
            // 
            // m_labelHeader2
            // 
            this.m_labelHeader2.AutoSize = true;
            this.m_labelHeader2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelHeader2.Location = new System.Drawing.Point(0, 0);
            this.m_labelHeader2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
            this.m_labelHeader2.Name = "m_labelHeader2";
            this.m_labelHeader2.Size = new System.Drawing.Size(68, 13);
            this.m_labelHeader2.TabIndex = 5;
            this.m_labelHeader2.Text = "Movement";
            // 
            // m_minPercent
            // 
            this.m_minPercent.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            this.m_minPercent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_minPercent.Expression = "";
            this.m_minPercent.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_minPercent.Location = new System.Drawing.Point(137, 103);
            this.m_minPercent.Margin = new System.Windows.Forms.Padding(0);
            this.m_minPercent.MinimumSize = new System.Drawing.Size(0, 22);
            this.m_minPercent.Name = "m_minPercent";
            this.m_minPercent.Size = new System.Drawing.Size(459, 30);
            this.m_minPercent.TabIndex = 7;
            // 
            // m_labelControl2
            // 
            this.m_labelControl2.AutoSize = true;
            this.m_labelControl2.Location = new System.Drawing.Point(13, 56);
            this.m_labelControl2.Margin = new System.Windows.Forms.Padding(9, 3, 3, 0);
            this.m_labelControl2.Name = "m_labelControl2";
            this.m_labelControl2.Size = new System.Drawing.Size(63, 13);
            this.m_labelControl2.TabIndex = 3;
            this.m_labelControl2.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("SizeAnimation.AtMaxSize");
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 133F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 2, 10);
            this.tableLayoutPanel2.Controls.Add(this.m_maxValueExpressionEdit, 2, 4);
            this.tableLayoutPanel2.Controls.Add(this.m_minValueExpressionEdit, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.m_labelControl1, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.m_labelHeader1, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.m_maxPercent, 2, 8);
            this.tableLayoutPanel2.Controls.Add(this.m_minPercent, 2, 6);
            this.tableLayoutPanel2.Controls.Add(this.m_labelControl4, 1, 8);
            this.tableLayoutPanel2.Controls.Add(this.m_labelControl3, 1, 6);
            this.tableLayoutPanel2.Controls.Add(this.m_labelControl2, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.m_labelControl5, 1, 9);
            this.tableLayoutPanel2.Controls.Add(this.panel1, 1, 5);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 1);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.MinimumSize = new System.Drawing.Size(0, 210);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 11;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(600, 210);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.Controls.Add(this.m_radioButtonTop, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_radioButtonMiddle, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_radioButtonBottom, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_radioButtonOrigin, 3, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(137, 183);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(400, 23);
            this.tableLayoutPanel1.TabIndex = 11;
            // 
            // m_radioButtonTop
            // 
            this.m_radioButtonTop.AutoSize = true;
            this.m_radioButtonTop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_radioButtonTop.Location = new System.Drawing.Point(3, 3);
            this.m_radioButtonTop.Name = "m_radioButtonTop";
            this.m_radioButtonTop.Size = new System.Drawing.Size(49, 17);
            this.m_radioButtonTop.TabIndex = 12;
            this.m_radioButtonTop.TabStop = true;
            this.m_radioButtonTop.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("SizeAnimation.Top");
            this.m_radioButtonTop.UseVisualStyleBackColor = true;
            // 
            // m_radioButtonMiddle
            // 
            this.m_radioButtonMiddle.AutoSize = true;
            this.m_radioButtonMiddle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_radioButtonMiddle.Location = new System.Drawing.Point(103, 3);
            this.m_radioButtonMiddle.Name = "m_radioButtonMiddle";
            this.m_radioButtonMiddle.Size = new System.Drawing.Size(61, 17);
            this.m_radioButtonMiddle.TabIndex = 13;
            this.m_radioButtonMiddle.TabStop = true;
            this.m_radioButtonMiddle.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("SizeAnimation.Middle");
            this.m_radioButtonMiddle.UseVisualStyleBackColor = true;
            // 
            // m_radioButtonBottom
            // 
            this.m_radioButtonBottom.AutoSize = true;
            this.m_radioButtonBottom.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_radioButtonBottom.Location = new System.Drawing.Point(203, 3);
            this.m_radioButtonBottom.Name = "m_radioButtonBottom";
            this.m_radioButtonBottom.Size = new System.Drawing.Size(65, 17);
            this.m_radioButtonBottom.TabIndex = 14;
            this.m_radioButtonBottom.TabStop = true;
            this.m_radioButtonBottom.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("SizeAnimation.Bottom");
            this.m_radioButtonBottom.UseVisualStyleBackColor = true;
            // 
            // m_radioButtonOrigin
            // 
            this.m_radioButtonOrigin.AutoSize = true;
            this.m_radioButtonOrigin.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_radioButtonOrigin.Location = new System.Drawing.Point(303, 3);
            this.m_radioButtonOrigin.Name = "m_radioButtonOrigin";
            this.m_radioButtonOrigin.Size = new System.Drawing.Size(59, 17);
            this.m_radioButtonOrigin.TabIndex = 15;
            this.m_radioButtonOrigin.TabStop = true;
            this.m_radioButtonOrigin.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("SizeAnimation.Origin");
            this.m_radioButtonOrigin.UseVisualStyleBackColor = true;
            // 
            // m_labelControl5
            // 
            this.m_labelControl5.AutoSize = true;
            this.m_labelControl5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelControl5.Location = new System.Drawing.Point(7, 167);
            this.m_labelControl5.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
            this.m_labelControl5.Name = "m_labelControl5";
            this.m_labelControl5.Size = new System.Drawing.Size(47, 13);
            this.m_labelControl5.TabIndex = 10;
            this.m_labelControl5.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("SizeAnimation.Anchor");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_labelHeader2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(7, 86);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(127, 14);
            this.panel1.TabIndex = 12;
            // 
            // aaSizeLinearControl
            // 
            this.Name = "aaSizeLinearControl";
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.m_topHostPanel.ResumeLayout(false);
            this.m_topHostPanel.PerformLayout();
            this.m_bottomHostPanel.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
