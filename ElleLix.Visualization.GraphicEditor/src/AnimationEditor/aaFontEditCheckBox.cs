/*
 * Pairs a font editor with a custom-painted checkbox in one 130 by 24 control. The constructor
 * builds both children, hooks the checkbox focus events so the paint handler can draw a light
 * square behind the glyph while it has focus, and tells the font editor to ignore key-up. WndProc
 * also swallows the Tab key-up message at this control, while all other messages go through normal
 * handling. Hosting code reaches both children through the internal properties.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;

namespace ElleLix.Visualization.AnimationEditor
{
	/// <summary>
	/// A wrapper user control class that adds a checkbox control and a font edit control together.  Is used in the
    /// font column of the truthtable.
	/// </summary>
	public class aaFontEditCheckBox : System.Windows.Forms.UserControl
	{
        #region Instance Data
        private aaNoKeyUpCheckBox m_columnCheckBox;
        private aaNoKeyUpFontEdit m_fontEdit;
        private System.ComponentModel.IContainer components;
        #endregion
        #region Construction/Destruction
		public aaFontEditCheckBox()
		{
            // InitializeComponent sets IgnoreKeyUp to false, so the later assignment to true must
            // stay after this call to take effect.
            InitializeComponent();
            // Hooked after InitializeComponent, since the checkbox is created there.
            m_columnCheckBox.GotFocus += new System.EventHandler(m_columnCheckBox_GotFocus);
            m_columnCheckBox.LostFocus += new System.EventHandler(m_columnCheckBox_LostFocus);

            //THIS MAKES SURE THE KEY UP EVENT IS IGNORED ON THE FONT EDIT DIALOG
            m_fontEdit.IgnoreKeyUp = true;
        }

        /// <summary>
        /// Disposes the font editor and clears the field, so FontEdit returns null afterwards.
        /// </summary>
        private void InternalDispose()
        {
            if (m_fontEdit != null)
            {
                m_fontEdit.Dispose();
                m_fontEdit = null;
            }
         }

        private void m_columnCheckBox_LostFocus(object sender, System.EventArgs e)
        {
            m_columnCheckBox.BackColor = SystemColors.ActiveCaption;
        }

        private void m_columnCheckBox_GotFocus(object sender, System.EventArgs e)
        {
            m_columnCheckBox.BackColor = Color.AliceBlue;
        }

        #endregion
        #region Properties
        internal aaNoKeyUpFontEdit FontEdit
        {
            get {return m_fontEdit;}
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
            // Draws the caption-colored background, then a 16 by 16 square at y 4 in BackColor,
            // which is light while focused. Last it draws the glyph 2 pixels inside that square,
            // in the state given by Checked.
            e.Graphics.FillRectangle(new SolidBrush(System.Drawing.SystemColors.ActiveCaption), m_columnCheckBox.ClientRectangle);
            e.Graphics.FillRectangle(new SolidBrush(m_columnCheckBox.BackColor), new Rectangle(0, 4, 16, 16));
            CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(2, 6), 
                m_columnCheckBox.Checked ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
        }

#region Key handler
        //IGNORING THE KEY UP MESSAGE OF THE TAB KEY WITHIN THIS USER CONTROL
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x0101)//WM_KEYUP MESSAGE
            {
               // The WParam of a key message carries the virtual-key code, which maps directly
               // onto the Keys enumeration.
               Keys key = (Keys)(m.WParam.ToInt32());
               if(key == Keys.Tab)
               {
                   //DO NOT HANDLE THE TAB CHARACTER!!
                   return;
               }
            }
            //OTHERWISE CONTINUE PROCESSING
            base.WndProc(ref m);
            // The early return above skips base.WndProc, so a Tab key-up never reaches this
            // control's default handling. Every other message, including other key-ups, gets here.
            return;
        }
#endregion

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
            this.m_fontEdit = new aaNoKeyUpFontEdit();
            this.m_columnCheckBox = new aaNoKeyUpCheckBox();
            this.SuspendLayout();
            // 
            // m_fontEdit
            // 
            aaFont font1 = new aaFont();
            this.m_fontEdit.CurrentFont = font1;
            this.m_fontEdit.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.m_fontEdit.IgnoreKeyUp = false;
            this.m_fontEdit.Location = new System.Drawing.Point(23, 0);
            this.m_fontEdit.Name = "m_fontEdit";
            this.m_fontEdit.ShowFontStyleInfo = false;
            this.m_fontEdit.Size = new System.Drawing.Size(102, 22);
            this.m_fontEdit.TabIndex = 1;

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
            // aaFontEditCheckBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_fontEdit);
            this.Controls.Add(this.m_columnCheckBox);
            this.Name = "aaFontEditCheckBox";
            this.Size = new System.Drawing.Size(130, 24);
            this.Enter += new System.EventHandler(this.ColorButtonCheckBox_Enter);
            this.ResumeLayout(false);
        }

        #region Internal Methods

        #endregion
    }
}
