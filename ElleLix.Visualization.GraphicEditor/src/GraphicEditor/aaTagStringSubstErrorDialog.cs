using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor
{
	/// <summary>
    /// [Dialog] Substitution string error dialog.
	/// </summary>
    public class aaTagStringSubstErrorDialog : System.Windows.Forms.Form
	{
        private string m_errormsg;
        private Font m_uiFont;
        private string m_detailerrormsg;
        private System.Windows.Forms.Label ErrorMsg;
        private System.Windows.Forms.Button Detail;
        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.TextBox DetailErrorMsg;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        ///  Dialog Box for displaying any errors during the 
        ///  direct connect resolution. Constructor. Initialize 
        ///  the dialog with the error strings.
        /// </summary>
        /// <param name="errormsg">
        ///  Summary description for the error.
        /// </param>
        /// <param name="detailerrormsg">
        ///  Detailed description of the error.
        /// </param>
        public aaTagStringSubstErrorDialog( string errormsg, 
                                            string detailerrormsg )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // The dialog owns this font and disposes it in Dispose.
            m_uiFont = new Font("Tahoma", 8F);
            Font = m_uiFont;
            
            // The strings are only stored here. The Load handler puts them into the controls, and
            // it calls Split on the detail text, so that text must not be null.
            m_errormsg = errormsg;
            m_detailerrormsg = detailerrormsg;
        }

        #region Protected Functions
        ///<summary>
        /// Clean up any resources being used.
        ///</summary>
        ///<param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);

            // The font is reset before it is disposed, so the form no longer refers to a disposed
            // font.
            ResetFont();

            if ( m_uiFont != null )
            {
                m_uiFont.Dispose();
                m_uiFont = null;
            }
        }
        #endregion Protected Functions

        #region Private Functions
		#region Dialog Auto Generated Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaTagStringSubstErrorDialog));
			this.ErrorMsg = new System.Windows.Forms.Label();
			this.Detail = new System.Windows.Forms.Button();
			this.OK = new System.Windows.Forms.Button();
			this.DetailErrorMsg = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// ErrorMsg
			// 
			resources.ApplyResources(this.ErrorMsg, "ErrorMsg");
			this.ErrorMsg.Name = "ErrorMsg";
			// 
			// Detail
			// 
			resources.ApplyResources(this.Detail, "Detail");
			this.Detail.Name = "Detail";
			this.Detail.Click += new System.EventHandler(this.button1_Click);
			// 
			// OK
			// 
			this.OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.OK, "OK");
			this.OK.Name = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// DetailErrorMsg
			// 
			this.DetailErrorMsg.AcceptsReturn = true;
			this.DetailErrorMsg.AcceptsTab = true;
			resources.ApplyResources(this.DetailErrorMsg, "DetailErrorMsg");
			this.DetailErrorMsg.Name = "DetailErrorMsg";
			this.DetailErrorMsg.ReadOnly = true;
			// 
			// aaTagStringSubstErrorDialog
			// 
			this.AcceptButton = this.OK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.OK;
			this.Controls.Add(this.DetailErrorMsg);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.Detail);
			this.Controls.Add(this.ErrorMsg);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "aaTagStringSubstErrorDialog";
			this.Load += new System.EventHandler(this.aaTagStringSubstDialog_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        /// <summary>
        ///  Event handler for dialog load. We kind of set the  
        ///  initial size of the dialog box and other stuff.
        /// </summary>
        /// <param name="sender">Dialog box handle.</param>
        /// <param name="e">Current event.</param>
        private void aaTagStringSubstDialog_Load(object sender, EventArgs e)
        {
            ErrorMsg.Text = "     " + m_errormsg;
               
            // The text is split on '\n' only. With "\r\n" separators, each line keeps a trailing
            // '\r'.
            string[] lines = m_detailerrormsg.Split('\n');
            if ( lines != null )
            {
                DetailErrorMsg.Lines = lines;
            }

            // The dialog opens collapsed. 129 pixels is the height the detail box adds, and
            // button1_Click uses the same amount. For example, a form designed 300 high opens at
            // 171 and expands back to 300.
            DetailErrorMsg.Visible = false;
            Height -= 129;
            Detail.ImageList = aaGraphicEditorResource.GetLocaleIndependentImageList(16, 16, "arrows_32x16.png");
            // Index 0 is shown while collapsed and index 1 while expanded, matching button1_Click.
            Detail.ImageIndex = 0;
        }

        /// <summary>
        /// Dialog box button handler (Detail...). Displays detailed 
        /// error information.
        /// </summary>
        /// <param name="sender">Dialog box handle.</param>
        /// <param name="e">Current event.</param>
        private void button1_Click(object sender, EventArgs e)
        {
            if ( DetailErrorMsg.Visible == true )
            {
                DetailErrorMsg.Visible = false;
                Height -= 129;
               
                this.Detail.ImageIndex = 0;
            }
            else
            {
                DetailErrorMsg.Visible = true;
                Height += 129;

                this.Detail.ImageIndex = 1;
            }
        }

        /// <summary>
        /// Dialog box button handler (OK). Closes the dialog box.
        /// </summary>
        /// <param name="sender">Dialog box handle.</param>
        /// <param name="e">Current event.</param>
        private void OK_Click(object sender, EventArgs e)
        {
            // The OK button's designer DialogResult is Cancel. This overwrites it with OK before
            // closing.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion Private Functions
    }
}
