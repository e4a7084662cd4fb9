/*
 * Pairs a color button with a custom-painted checkbox in one 60 by 26 control. The constructor
 * builds both children and then hooks the checkbox focus events. Those handlers only switch the
 * checkbox back color, and the paint handler reads that color to fill a square behind the glyph,
 * so focus shows as a light square. Hosting code reaches the two children directly through the
 * internal properties.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicEditor;

namespace ElleLix.Visualization.AnimationEditor
{
	/// <summary>
	/// A wrapper user control class that adds a checkbox control and colorbutton together.  Is used in the
    /// color column of the truthtable.  This class is used to create the specialized type of column for both the color/value and the color/bool 
    /// truth tables.
	/// </summary>
	public class ColorButtonCheckBox : System.Windows.Forms.UserControl
    {
        #region Instance Data
        private aaNoKeyUpColorButton m_colorButton;
        private aaNoKeyUpCheckBox m_columnCheckBox;
        private System.ComponentModel.IContainer components;

        #endregion
        #region Construction/Destruction
		public ColorButtonCheckBox()
		{
            InitializeComponent();
            // Subscribed after InitializeComponent because the checkbox only exists once that
            // method has run.
            m_columnCheckBox.GotFocus += new System.EventHandler(m_columnCheckBox_GotFocus);
            m_columnCheckBox.LostFocus += new System.EventHandler(m_columnCheckBox_LostFocus);

        }

        /// <summary>
        /// Disposes the color button and clears the field, so ColorButton returns null afterwards.
        /// </summary>
        private void InternalDispose()
        {
            if (m_colorButton != null)
            {
                m_colorButton.Dispose();
                m_colorButton = null;
            }
         }

        private void m_columnCheckBox_LostFocus(object sender, System.EventArgs e)
        {
            // Restores the color InitializeComponent sets, so the square painted in
            // m_columnCheckBox_Paint blends back into the background.
            m_columnCheckBox.BackColor = SystemColors.ActiveCaption;
        }

        private void m_columnCheckBox_GotFocus(object sender, System.EventArgs e)
        {
            m_columnCheckBox.BackColor = Color.AliceBlue;
        }

        #endregion
        #region Properties
        internal aaNoKeyUpColorButton ColorButton
        {
            get { return m_colorButton; }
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
            // Paints the checkbox in three layers. First the whole area in the caption color, then
            // a 16 by 16 square at y 4 in the focus-dependent BackColor, centered in the 24 pixel
            // height. Last the glyph, drawn 2 pixels inside that square and checked or unchecked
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
                    InternalDispose();
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            this.m_colorButton = new aaNoKeyUpColorButton();
            this.m_columnCheckBox = new aaNoKeyUpCheckBox();
            this.SuspendLayout();
            // 
            // m_colorButton
            // 
            this.m_colorButton.BackColor = System.Drawing.Color.White;
            this.m_colorButton.CellPreview = true;
            this.m_colorButton.Color = System.Drawing.Color.Empty;
            this.m_colorButton.ColorOnly = true;
            this.m_colorButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_colorButton.DrawBorderAllways = true;
            this.m_colorButton.EnablePreview = true;
            this.m_colorButton.FillStyle = null;
            this.m_colorButton.FillStyleChange = aaFillStyleChangeType.Fill;
            this.m_colorButton.Hover = false;
            this.m_colorButton.Image = null;
            this.m_colorButton.Location = new System.Drawing.Point(23, 2);
            this.m_colorButton.Name = "m_colorButton";
            this.m_colorButton.ReadOnly = false;
            this.m_colorButton.Selected = false;
            this.m_colorButton.ShowTransparency = false;
            this.m_colorButton.Size = new System.Drawing.Size(38, 24);
            this.m_colorButton.StyleDialogText = "";
            this.m_colorButton.TabIndex = 1;
            this.m_colorButton.Text = "...";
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
            // ColorButtonCheckBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_colorButton);
            this.Controls.Add(this.m_columnCheckBox);
            this.Name = "ColorButtonCheckBox";
            this.Size = new System.Drawing.Size(60, 26);
            this.Enter += new System.EventHandler(this.ColorButtonCheckBox_Enter);
            this.ResumeLayout(false);
        }

        #region Internal Methods

        #endregion
    }
}
