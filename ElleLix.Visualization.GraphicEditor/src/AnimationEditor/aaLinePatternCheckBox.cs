/*
 * Pairs a line pattern drop-down list with a custom-painted checkbox in one 102 by 24 control. The
 * constructor builds both children, then hooks the checkbox focus events so the paint handler can
 * draw a light square behind the glyph while it has focus. The combo box starts on the solid
 * pattern, and hosting code reaches both children through the internal properties.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
	/// <summary>
	/// Summary description for aaLinePatternCheckBox.
	/// </summary>
	public class aaLinePatternCheckBox : System.Windows.Forms.UserControl
    {
        #region Instance Data

        private System.ComponentModel.IContainer components = null;
        private aaNoKeyUpCheckBox m_columnCheckBox;
        private aaNoKeyUpLinePatternComboBox m_linePatternComboBox;

        #endregion

        #region Construction/Destruction
		public aaLinePatternCheckBox()
		{
			InitializeComponent();

            // Hooked after InitializeComponent, since the checkbox is created there.
            m_columnCheckBox.GotFocus +=new EventHandler(this.m_columnCheckBox_GotFocus);
            m_columnCheckBox.LostFocus +=new EventHandler(this.m_columnCheckBox_LostFocus);
		}
        private void m_columnCheckBox_LostFocus(object sender, System.EventArgs e)
        {
            // Matches the back color InitializeComponent sets, so the painted square blends back
            // into the background.
            m_columnCheckBox.BackColor = SystemColors.ActiveCaption;
        }

        private void m_columnCheckBox_GotFocus(object sender, System.EventArgs e)
        {
            m_columnCheckBox.BackColor = Color.AliceBlue;
        }

        #endregion

        #region Properties

        internal aaNoKeyUpLinePatternComboBox LinePatternComboBox
        {
            get { return m_linePatternComboBox; }
        }

        internal aaNoKeyUpCheckBox CheckBox
        {
            get { return m_columnCheckBox; }
        }
        #endregion

        private void ColorButtonCheckBox_Enter(object sender, System.EventArgs e)
        {
        }

        #region Event Handling

        #endregion

        private void m_columnCheckBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // The square at (0, 4) is 16 pixels, vertically centered in the 24 pixel checkbox. The
            // glyph is drawn 2 pixels inside it, with its state taken from Checked.
            e.Graphics.FillRectangle(new SolidBrush(System.Drawing.SystemColors.ActiveCaption), m_columnCheckBox.ClientRectangle);
            e.Graphics.FillRectangle(new SolidBrush(m_columnCheckBox.BackColor), new Rectangle(0, 4, 16, 16));
            CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(2, 6), 
                m_columnCheckBox.Checked ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
        }

        /// <summary> 
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base class disposes the child controls in Controls, including the combo box.
			base.Dispose( disposing );
		}

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            this.m_columnCheckBox = new aaNoKeyUpCheckBox();
            this.m_linePatternComboBox = new aaNoKeyUpLinePatternComboBox();
            this.SuspendLayout();
            // 
            // m_columnCheckBox
            // 
            this.m_columnCheckBox.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_columnCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_columnCheckBox.Location = new System.Drawing.Point(0, 0);
            this.m_columnCheckBox.Name = "m_columnCheckBox";
            this.m_columnCheckBox.Size = new System.Drawing.Size(20, 24);
            this.m_columnCheckBox.TabIndex = 0;
            this.m_columnCheckBox.Text = " ";
            this.m_columnCheckBox.UseVisualStyleBackColor = false;
            this.m_columnCheckBox.Paint += new System.Windows.Forms.PaintEventHandler(this.m_columnCheckBox_Paint);
            // 
            // m_linePatternComboBox
            // 
            this.m_linePatternComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_linePatternComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_linePatternComboBox.DropDownWidth = 100;
            this.m_linePatternComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_linePatternComboBox.ItemHeight = 15;
            this.m_linePatternComboBox.Location = new System.Drawing.Point(24, 2);
            this.m_linePatternComboBox.Name = "m_linePatternComboBox";
            this.m_linePatternComboBox.SelectedLinePattern = aaLinePattern.Solid;
            this.m_linePatternComboBox.Size = new System.Drawing.Size(78, 21);
            this.m_linePatternComboBox.TabIndex = 1;
            // 
            // aaLinePatternCheckBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_linePatternComboBox);
            this.Controls.Add(this.m_columnCheckBox);
            this.Name = "aaLinePatternCheckBox";
            this.Size = new System.Drawing.Size(102, 24);
            this.Enter += new System.EventHandler(this.ColorButtonCheckBox_Enter);
            this.ResumeLayout(false);
        }

        #region Internal Methods

        #endregion
    }
}
