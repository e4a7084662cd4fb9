using System;
using System.Windows.Forms;

namespace ElleLix.Toolkit.FENNOVEX
{
    /// <summary>
    /// Class is responsible for displaying progress/status modal box.
    /// </summary>
    public partial class ProgressStatus : Form
    {
        /// <summary>
        /// Set or return the status result.
        /// </summary>
        public DialogResult Status { get; set; }

        // The current high level (status) description.
        private string CurrentStatusDescription { get; set; } 
        
        // The total number of sub steps for the current status.
        private int CurrentInnerStatusSize { get; set; }
        
        // The internal status of the current status.
        private int CurrentInnerStatusStep { get; set; }

        /// <summary>
        /// Construtor for the form.
        /// </summary>
        /// <param name="title"></param>
        public ProgressStatus(string title)
        {
            // Status stays Ignore until Load sets it to None, so IsOpen is false before the form
            // is shown.
            InitializeComponent();
            Status = DialogResult.Ignore;
            this.Text = title;
            this.CurrentStatusDescription = "";
            this.CurrentInnerStatusSize = 0;
            this.CurrentInnerStatusStep = 0;
        }
        
        /// <summary>
        /// Checks to see if the form is open.
        /// </summary>
        /// <returns></returns>
        public bool IsOpen()
        {
            // True only between Load and the first close. Closing sets OK, Cancel or Abort.
            return this.Status == DialogResult.None;
        }
        
        /// <summary>
        /// Configure the step the progress bar.
        /// </summary>
        /// <param name="step_quantity"></param>
        /// <returns></returns>
        public bool ConfigStep(int step_quantity)
        {
            if (step_quantity < 0) return false;

            // Reconfiguring steps also resets the status bar and the inner status to zero.
            if (!this.ConfigStatus(0) || !this.ConfigInnerStatus(0)) return false;

            progressBarStep.Value = 0;
            progressBarStep.Minimum = 0;
            progressBarStep.Maximum = step_quantity;
            progressBarStep.ForeColor = System.Drawing.Color.Blue;

            // Update repaints now, and DoEvents processes pending messages. Together they keep the
            // dialog redrawn and the Cancel button clickable while the caller works on the UI
            // thread.
            this.Update();
            System.Windows.Forms.Application.DoEvents();

            return true;
        }
        
        /// <summary>
        /// Add an additional step to the progress bar.
        /// </summary>
        /// <param name="step_description"></param>
        public void AddStep(string step_description)
        {
            labelStepDescription.Text = step_description;
            // A step beyond the configured count turns the bar red. PerformStep never moves past
            // Maximum, so the bar stays full instead of failing.
            if (progressBarStep.Value >= progressBarStep.Maximum) progressBarStep.ForeColor = System.Drawing.Color.Red;
            progressBarStep.PerformStep();
            this.Update();
            System.Windows.Forms.Application.DoEvents();
        }
        
        /// <summary>
        /// Configure the total number of statuses that the progress bar has.
        /// </summary>
        /// <param name="status_quantity"></param>
        /// <returns></returns>
        public bool ConfigStatus(int status_quantity)
        {
            if (status_quantity < 0) return false;

            if (!this.ConfigInnerStatus(0)) return false;

            progressBarStatus.Value = 0;
            progressBarStatus.Minimum = 0;
            progressBarStatus.Maximum = status_quantity;
            progressBarStatus.ForeColor = System.Drawing.Color.Blue;

            this.Update();
            System.Windows.Forms.Application.DoEvents();

            return true;
        }
        
        /// <summary>
        /// Add a new status to the progress bar.
        /// </summary>
        /// <param name="status_description"></param>
        public void AddStatus(string status_description)
        {
            this.CurrentStatusDescription = status_description;
            // Status text is limited to 70 characters.
            labelStatusDescription.Text = TruncateMessage(this.CurrentStatusDescription, 70);
            // An extra status beyond the configured count turns this bar red, as with steps.
            if (progressBarStatus.Value >= progressBarStatus.Maximum) progressBarStatus.ForeColor = System.Drawing.Color.Red;
            progressBarStatus.PerformStep();
            this.Update();
            System.Windows.Forms.Application.DoEvents();
        }
        
        /// <summary>
        /// Configure the total number of statuses that the current status has if any at all.
        /// </summary>
        /// <param name="status_quantity"></param>
        /// <returns></returns>
        public bool ConfigInnerStatus(int status_quantity)
        {
            if (status_quantity < 0) return false;

            // Shows the plain status description again, without any inner percentage.
            labelStatusDescription.Text = TruncateMessage(this.CurrentStatusDescription, 70);
            this.CurrentInnerStatusSize = status_quantity;
            this.CurrentInnerStatusStep = 0;

            this.Update();
            System.Windows.Forms.Application.DoEvents();

            return true;
        }
        
        // Internal method for updating the description of any sub status that is currently set.
        private void UpdateInnerStatus(string message)
        {
            // The limit of 65 leaves room for the percentage suffix. For example, step 1 of 4
            // appends " ( 25.00% )". The value is capped at 100% when steps exceed the size, and
            // 0% is not shown.
            string s = TruncateMessage(this.CurrentStatusDescription + message, 65);
            
            if (this.CurrentInnerStatusSize > 0)
            {
                double percent = (Math.Min((double)this.CurrentInnerStatusStep / (double)this.CurrentInnerStatusSize, 1.0)) * 100.0;
                if(percent > 0.0) s = s + " ( " + percent.ToString("F") + "% )";
            }
            labelStatusDescription.Text = s;
            this.Update();
            System.Windows.Forms.Application.DoEvents();
        }
        
        /// <summary>
        /// Set the current sub status.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="step"></param>
        public void SetInnerStatus(string message, int step)
        {
            // Inner steps only move forward. An equal or lower step is ignored.
            if (step <= this.CurrentInnerStatusStep) return;
            this.CurrentInnerStatusStep = step;
            this.UpdateInnerStatus(message);
        }
        
        /// <summary>
        /// Advance the current sub status by one step.
        /// </summary>
        /// <param name="message"></param>
        public void AddInnerStatus(string message)
        {
            // There is no upper bound here. The display caps the percentage at 100%.
            this.CurrentInnerStatusStep++;
            this.UpdateInnerStatus(message);
        }
        
        
        // An internal method to format the text message to what we are displaying.
        private string TruncateMessage(string message, int size)
        {
            // A size of 0 means no limit. For example, size 70 with a 100-character message keeps
            // 67 characters and adds "...". For sizes up to 3 the text is cut without an ellipsis.
            if (size > message.Length || size == 0) return message;
            if (size > 3) message = message.Substring(0, size - 3) + "...";
            else message = message.Substring(0, size);
            return message;
        }

        #region GUI EVENT HANDLING METHODS

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Status is set before Close, so FormClosing sees a result that is not None and keeps
            // Cancel.
            Status = DialogResult.Cancel;
            Close();
        }

        private void ProgressStatus_Load(object sender, EventArgs e)
        {
            progressBarStep.Style = ProgressBarStyle.Continuous;
            progressBarStep.Visible = true;
            progressBarStep.ForeColor = System.Drawing.Color.Blue;
            progressBarStep.Value = 0;
            progressBarStep.Step = 1;
            
            progressBarStatus.Style = ProgressBarStyle.Continuous;
            progressBarStatus.Visible = true;
            progressBarStatus.ForeColor = System.Drawing.Color.Blue;
            progressBarStatus.Value = 0;
            progressBarStatus.Step = 1;

            // None marks the dialog as open for IsOpen and FormClosing.
            Status = DialogResult.None;
            
            labelStepDescription.Text = "";
            labelStatusDescription.Text = "";
            
            CurrentStatusDescription = "";
            CurrentInnerStatusSize = 0;
            CurrentInnerStatusStep = 0;
        }

        private void ProgressStatus_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Keeps a result that is already set, such as Cancel from the button.
            if (Status != DialogResult.None) return;
            
            // Closing by the owner, MDI parent or application counts as OK. The close box counts
            // as Cancel. Any other reason counts as Abort.
            switch (e.CloseReason)
            {
                case System.Windows.Forms.CloseReason.MdiFormClosing:
                case System.Windows.Forms.CloseReason.FormOwnerClosing:
                case System.Windows.Forms.CloseReason.ApplicationExitCall:
                    {
                        Status = DialogResult.OK;
                        break;
                    }
                case System.Windows.Forms.CloseReason.UserClosing:
                    {
                        Status = DialogResult.Cancel;
                        break;
                    }
                case System.Windows.Forms.CloseReason.None:
                default:
                    {
                        Status = DialogResult.Abort;
                        break;
                    }

            }
        }
        #endregion
    }
}
