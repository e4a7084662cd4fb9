using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// A wrapper user control class that adds a checkbox control and a namedstyle combobox together. General UI control to be used by any wizard/editor
/// needing a combobox with namedstyles
/// </summary>
namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Same 97x24 layout as aaCustomComboBoxCheckBox, but it uses a Windows Forms
    /// aaNoKeyUpNamedStyleComboBox directly, so no ElementHost is involved.
    /// </summary>
    public class aaNamedStyleCheckBox : System.Windows.Forms.UserControl
    {
        #region Instance Data

        private System.ComponentModel.IContainer components = null; 
        private aaNoKeyUpCheckBox m_columnCheckBox;
        private aaNoKeyUpNamedStyleComboBox m_NamedStyleComboBox;

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// This method is the constructor for the aaNamedStyleCheckBox. 
        /// </summary>
        public aaNamedStyleCheckBox()
		{
            InitializeComponent();
            // This must follow InitializeComponent, which creates the check box.
            m_columnCheckBox.GotFocus += new System.EventHandler(this.ColumnCheckBox_GotFocus);
            m_columnCheckBox.LostFocus += new System.EventHandler(this.ColumnCheckBox_LostFocus);
 		}

        private void ColumnCheckBox_LostFocus(object sender, System.EventArgs e)
        {
            // Back to the resting color. The paint handler shows BackColor only in the 16x16 box
            // square.
            m_columnCheckBox.BackColor = SystemColors.ActiveCaption;
        }

        private void ColumnCheckBox_GotFocus(object sender, System.EventArgs e)
        {
            m_columnCheckBox.BackColor = Color.AliceBlue;
        }

        #endregion

        #region Properties
        /// <summary>
        /// namedStyle combobox
        /// </summary>
        internal aaNoKeyUpNamedStyleComboBox NamedStyleComboBox
        {
            // The combo box is DropDownList style, so callers can only select items they have
            // added, never free text.
            get { return m_NamedStyleComboBox; }
        }

        /// <summary>
        /// UI checkbox associated with the user control
        /// </summary>
        internal aaNoKeyUpCheckBox CheckBox
        {
            get { return m_columnCheckBox; }
        }
        #endregion

        //PAINT HANDLING
        //THE ONLY WORK THIS DOES IS TO FILL IN THE BACKGROUND WHEN THE CHECKBOX IS SELECTED OR NOT.  IT WILL ALSO GET CALLED WHEN THE TABLE IS
        //DRAWN IN ORDER TO PLACE THE INITIAL CONTROL ONTO THE BACKGROUND
        private void ColumnCheckBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draw order: full fill, then the square at (0,4), then the glyph at (2,6). A later
            // fill would cover the glyph.
            e.Graphics.FillRectangle(new SolidBrush(System.Drawing.SystemColors.ActiveCaption), m_columnCheckBox.ClientRectangle);
            e.Graphics.FillRectangle(new SolidBrush(m_columnCheckBox.BackColor), new Rectangle(0, 4, 16, 16));
            CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(2, 6),
                m_columnCheckBox.Checked ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
        }

        /// <summary> 
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					// Child controls are disposed by the base through the Controls collection.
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
            this.m_NamedStyleComboBox = new aaNoKeyUpNamedStyleComboBox();
            this.m_columnCheckBox = new aaNoKeyUpCheckBox();
            this.SuspendLayout();
            // 
            // m_NamedStyleComboBox
            // 
            this.m_NamedStyleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_NamedStyleComboBox.DropDownWidth = 60;
            this.m_NamedStyleComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_NamedStyleComboBox.DrawMode = System.Windows.Forms.DrawMode.Normal;
            this.m_NamedStyleComboBox.ItemHeight = 13;
            this.m_NamedStyleComboBox.Location = new System.Drawing.Point(24, 2);
            this.m_NamedStyleComboBox.Name = "m_NamedStyleComboBox";
            this.m_NamedStyleComboBox.Size = new System.Drawing.Size(73, 21);
            this.m_NamedStyleComboBox.TabIndex = 1;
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
            this.m_columnCheckBox.Paint += new System.Windows.Forms.PaintEventHandler(this.ColumnCheckBox_Paint);
            // 
            // aaNamedStyleCheckBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_NamedStyleComboBox);
            this.Controls.Add(this.m_columnCheckBox);
            this.Name = "aaNamedStyleCheckBox";
            this.Size = new System.Drawing.Size(97, 24);
            this.ResumeLayout(false);
        }

        #region Internal Methods
        #endregion
    }
}
