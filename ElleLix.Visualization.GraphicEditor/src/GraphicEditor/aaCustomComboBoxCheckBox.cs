using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// A wrapper user control class that adds a checkbox control and a custom combobox together. This is used by the options wizard and 
/// any other wizard that needs a checkbox and a combobox
/// </summary>
namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Pairs a check box with a WPF SearchableComboBox hosted in an ElementHost, so the WPF list
    /// can sit in a Windows Forms row. The check box spans x 0-19 and the host starts at x 24.
    /// </summary>
    public class aaCustomComboBoxCheckBox : System.Windows.Forms.UserControl
    {
        #region Instance Data

        private System.ComponentModel.IContainer components = null;
        private aaNoKeyUpCheckBox m_columnCheckBox;
        private ElleLix.Visualization.GraphicEditor.UIComponents.SearchableComboBox m_NamedStyleComboBox;
        /// <summary>
        /// Size, location and tab order are set on the host, not on the WPF element, so both are
        /// kept as fields.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost m_NamedStyleComboBoxHost;

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// This method is the constructor for the aaCustomComboBoxCheckBox. 
        /// </summary>
        public aaCustomComboBoxCheckBox()
        {
            InitializeComponent();
            // These are hooked after InitializeComponent because the check box does not exist
            // before it.
            m_columnCheckBox.GotFocus += new System.EventHandler(this.ColumnCheckBox_GotFocus);
            m_columnCheckBox.LostFocus += new System.EventHandler(this.ColumnCheckBox_LostFocus);
        }

        private void ColumnCheckBox_LostFocus(object sender, System.EventArgs e)
        {
            // The paint handler uses BackColor only for the 16x16 square, so focus changes only
            // that square.
            m_columnCheckBox.BackColor = SystemColors.ActiveCaption;
        }

        private void ColumnCheckBox_GotFocus(object sender, System.EventArgs e)
        {
            m_columnCheckBox.BackColor = Color.AliceBlue;
        }

        #endregion

        #region Properties
        /// <summary>
        /// WPF version of namedStyle combobox
        /// </summary>
        internal ElleLix.Visualization.GraphicEditor.UIComponents.SearchableComboBox NamedStyleComboBox
        {
            get { return m_NamedStyleComboBox; }
        }
        /// <summary>
        /// This exposes the Windows Forms side for callers that need to place, size or focus the
        /// hosted combo box.
        /// </summary>
        internal System.Windows.Forms.Integration.ElementHost NamedStyleComboBoxHost
        {
            get { return m_NamedStyleComboBoxHost; }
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
            // Fill everything, then the square at (0,4), then the glyph at (2,6), two pixels
            // inside it. Reordering hides the glyph.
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
            if (disposing)
            {
                // The host and check box are in Controls, and Control.Dispose disposes its
                // children, so only components is handled here.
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
            this.m_NamedStyleComboBox = new ElleLix.Visualization.GraphicEditor.UIComponents.SearchableComboBox();
            this.m_NamedStyleComboBoxHost = new System.Windows.Forms.Integration.ElementHost();
            this.m_columnCheckBox = new aaNoKeyUpCheckBox();
            this.SuspendLayout();
            // 
            // m_NamedStyleComboBox
            // 
            this.m_NamedStyleComboBoxHost.Width = 60;
            this.m_NamedStyleComboBoxHost.Location = new System.Drawing.Point(24, 2);
            this.m_NamedStyleComboBoxHost.Name = "m_NamedStyleComboBox";
            this.m_NamedStyleComboBoxHost.Size = new System.Drawing.Size(73, 21);
            this.m_NamedStyleComboBoxHost.TabIndex = 1;
            this.m_NamedStyleComboBoxHost.Child = this.m_NamedStyleComboBox;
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
            this.Controls.Add(this.m_NamedStyleComboBoxHost);
            this.Controls.Add(this.m_columnCheckBox);
            this.Name = "aaNamedStyleCheckBox";
            this.Size = new System.Drawing.Size(97, 24);
            this.ResumeLayout(false);
        }

        #region Internal Methods
        #endregion
    }
}
