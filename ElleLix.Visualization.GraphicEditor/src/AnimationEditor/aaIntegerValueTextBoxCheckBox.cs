/*
 * Pairs an integer text box with a custom-painted checkbox in one 60 by 24 control. The
 * constructor builds both children, then hooks the checkbox focus events, whose handlers switch
 * its back color; the paint handler uses that color for the square behind the glyph. The text box
 * is configured with a minimum count of 1 and a maximum of 100, and is anchored to the
 * bottom-left. Hosting code reaches both children through the internal properties.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// Summary description for aaIntegerValueTextBoxCheckBox.
/// </summary>
namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// A wrapper user control class that adds a checkbox control and an integer edit textbox control together.  Is used in the
    /// checking the existence of a data column in the IO references wizard.  This class is used to create the specialized 
    /// type of column for the fb references wizard.
    /// </summary>
	public class aaIntegerValueTextBoxCheckBox : System.Windows.Forms.UserControl
	{
        #region Instance Data

        private System.ComponentModel.IContainer components = null;
        private aaNoKeyUpCheckBox m_columnCheckBox;
        private aaNoKeyUpDataGridIntegerValueTextBox m_integerValueTextBox;

        #endregion

        #region Construction/Destruction

        public aaIntegerValueTextBoxCheckBox()
		{
			InitializeComponent();

            // Must follow InitializeComponent, which creates the checkbox.
            m_columnCheckBox.GotFocus += new System.EventHandler(this.m_columnCheckBox_GotFocus);
            m_columnCheckBox.LostFocus += new System.EventHandler(this.m_columnCheckBox_LostFocus);

        }
        private void m_columnCheckBox_LostFocus(object sender, System.EventArgs e)
        {
            m_columnCheckBox.BackColor = SystemColors.ActiveCaption;
        }

        private void m_columnCheckBox_GotFocus(object sender, System.EventArgs e)
        {
            // Read by m_columnCheckBox_Paint to fill the square behind the glyph, so focus shows
            // as a light square; LostFocus restores the background color.
            m_columnCheckBox.BackColor = Color.AliceBlue;
        }

        #endregion

        #region Properties

        internal aaNoKeyUpDataGridIntegerValueTextBox IntegerValueTextBox
        {
            get { return m_integerValueTextBox; }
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
            // Paints three layers: the caption-colored background over the whole checkbox, a 16 by
            // 16 square at y 4 in BackColor, and the glyph at (2, 6), checked or unchecked
            // according to Checked.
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
			// The base class disposes the child controls held in Controls, which include both
			// children.
			base.Dispose( disposing );
		}

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            this.m_columnCheckBox = new aaNoKeyUpCheckBox();
            this.m_integerValueTextBox = new aaNoKeyUpDataGridIntegerValueTextBox();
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
            // m_integerValueTextBox
            // 
            this.m_integerValueTextBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_integerValueTextBox.Count = 0;
            this.m_integerValueTextBox.Location = new System.Drawing.Point(24, 2);
            this.m_integerValueTextBox.MaxCount = 100;
            this.m_integerValueTextBox.MinCount = 1;
            this.m_integerValueTextBox.Name = "m_integerValueTextBox";
            this.m_integerValueTextBox.Size = new System.Drawing.Size(32, 20);
            this.m_integerValueTextBox.TabIndex = 1;
            this.m_integerValueTextBox.Text = "0";
            // 
            // aaIntegerValueTextBoxCheckBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_integerValueTextBox);
            this.Controls.Add(this.m_columnCheckBox);
            this.Name = "aaIntegerValueTextBoxCheckBox";
            this.Size = new System.Drawing.Size(60, 24);
            this.Enter += new System.EventHandler(this.ColorButtonCheckBox_Enter);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Internal Methods
        #endregion
    }
}
