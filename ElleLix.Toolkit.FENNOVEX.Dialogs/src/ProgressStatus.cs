using System;
using System.Windows.Forms;

namespace ElleLix.Toolkit.FENNOVEX
{
    /// <summary>
    /// Summary description for ProgressStatus.
    /// Provides a dialog to display stepwise and statuswise progress. When the progress window
    /// is initialized, you need to define the step count which will be a fixed number. You will
    /// also specify the status count and define the status count for every status you want to 
    /// display.
    /// </summary>
    public class ProgressStatus : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>This property reports the status of this dialog box.</summary>
        public DialogResult Status { get; set; }
        // Progress bar to track the overall status.
        private ProgressBar progressBarStatus;
        // Cancel button used to close the dialog.
        private Button buttonCancel;
        // This label indicates the name of the current step.
        private Label labelStepDescription;
        // This progress bar displays the overall progress of the steps.
        private ProgressBar progressBarStep;
        // Current status description.
        private string CurrentStatusDescription { get; set; }
        // This label displays the status corresponding to the current step.
        private Label labelStatusDescription;
        // Size of the current inner status.
        private int CurrentInnerStatusSize { get; set; }
        // Step of the current inner status.
        private int CurrentInnerStatusStep { get; set; }

        public ProgressStatus(string title)
        {
            InitializeComponent();
            // Ignore marks the form as not yet shown, so IsOpen stays false until Load switches
            // Status to None.
            Status = DialogResult.Ignore;
            this.Text = title;
            CurrentStatusDescription = "";
            CurrentInnerStatusSize = 0;
            CurrentInnerStatusStep = 0;
        }

        /// <summary>
        /// Function returns true if the progress status window is open
        /// </summary>
        public bool IsOpen()
        {
            // Status is None only from Load until the first close or Cancel, so callers can poll
            // this between steps to detect cancellation.
            return Status == DialogResult.None;
        }


        /// <summary>
        /// This function is used to set the step quantity and initialize the step progress bar.
        /// </summary>
        public bool ConfigStep(int step_quantity)
        {
            // Validate the argument.
            if (step_quantity < 0)
                return false;
            // Reset the status progress display.
            if (!ConfigStatus(0) || !ConfigInnerStatus(0))
                return false;
            // Reset the display and define the display properties.
            progressBarStep.Value = 0;
            progressBarStep.Minimum = 0;
            // Value is reset first so it never lies outside a new smaller range. A quantity of 0
            // is accepted and leaves the bar empty. The status bars are reset first, so
            // reconfiguring steps always clears status progress too.
            progressBarStep.Maximum = step_quantity;
            progressBarStep.ForeColor = System.Drawing.Color.Blue;
            // Update and let it process events.
            this.Update();
            // DoEvents lets the Cancel click and repaints run while the caller does long work on
            // the UI thread. The form may therefore be closed on return.
            Application.DoEvents();
            return true;
        }

        /// <summary>
        /// This function is called when a new step is completed and displays the same on
        /// the progress status window.
        /// </summary>
        public void AddStep(string step_description)
        {
            // Update the display information.
            labelStepDescription.Text = step_description;
            // Check if we have already reached the limit, if so display the progress bar
            // in red color.
            if (progressBarStep.Value >= progressBarStep.Maximum)
                progressBarStep.ForeColor = System.Drawing.Color.Red;
            // PerformStep stops at Maximum, so extra steps keep the bar full. Turning it red is
            // the only sign that more steps came than were configured.
            progressBarStep.PerformStep();
            // Update and let it process events.
            this.Update();
            Application.DoEvents();
        }

        /// <summary>
        /// Function to configure the status bar.
        /// </summary>
        public bool ConfigStatus(int status_quantity)
        {
            // Validate the argument.
            if (status_quantity < 0)
                return false;
            // Reset the inner status display.
            if (!ConfigInnerStatus(0))
                return false;
            // Reset the display and define the display properties.
            progressBarStatus.Value = 0;
            progressBarStatus.Minimum = 0;
            progressBarStatus.Maximum = status_quantity;
            // ConfigInnerStatus was already reset above, so the inner counter is zero whenever the
            // status range changes.
            progressBarStatus.ForeColor = System.Drawing.Color.Blue;
            // Update and let it process events.
            this.Update();
            Application.DoEvents();
            return true;
        }

        /// <summary>
        /// This function shows the next status.
        /// </summary>
        public void AddStatus(string status_description)
        {
            // Save the current status in case we need to postfix text to it.
            CurrentStatusDescription = status_description;
            // Update the display information.
            labelStatusDescription.Text = TruncateMessage(CurrentStatusDescription, 70);
            // Check if we have already reached the limit, if so display the progress bar
            // in red color.
            if (progressBarStatus.Value >= progressBarStatus.Maximum)
                progressBarStatus.ForeColor = System.Drawing.Color.Red;
            // As with steps, calls beyond Maximum leave the bar full and turn it red.
            progressBarStatus.PerformStep();
            // Update and let it process events.
            this.Update();
            Application.DoEvents();
        }

        /// <summary>
        /// This function helps configure the inner status.
        /// </summary>
        public bool ConfigInnerStatus(int status_quantity)
        {
            // Validate the argument.
            if (status_quantity < 0)
                return false;
            // Update the display information.
            labelStatusDescription.Text = TruncateMessage(CurrentStatusDescription, 70);
            // The label is restored to the plain status description, dropping any inner suffix,
            // and the inner counter restarts at 0.
            CurrentInnerStatusSize = status_quantity;
            CurrentInnerStatusStep = 0;
            // Update and let it process events.
            this.Update();
            Application.DoEvents();
            return true;
        }

        /// <summary>
        /// This function updates the internal status message.
        /// </summary>
        private void UpdateInnerStatus(string message)
        {
            // The message is cut at 65, not 70, and the percentage is appended after cutting, so
            // the label can exceed 65 characters.
            String status = TruncateMessage(CurrentStatusDescription + message, 65);
            // A size of 0 shows no percentage, which also avoids dividing by zero.
            if (CurrentInnerStatusSize > 0)
            {
                // Step 3 of size 8 gives 37.5, shown as "37.50". Steps beyond the size are clamped
                // to 100.
                double percentage = (Math.Min((double)CurrentInnerStatusStep / (double)CurrentInnerStatusSize, 1.0) * 100);
                if (percentage > 0)
                {
                    // Keep two decimal digits.
                    status += " ( " + percentage.ToString("F") + "% )";
                }
            }
            labelStatusDescription.Text = status;
            // Update and let it process events.
            this.Update();
            Application.DoEvents();
        }

        /// <summary>
        /// This function sets the inner status message and the completion level.
        /// </summary>
        public void SetInnerStatus(string message, int step)
        {
            // Too early.
            if (step <= CurrentInnerStatusStep)
                return;
            // Remember the new step and the message.
            CurrentInnerStatusStep = step;
            // Only forward moves are shown; a step equal to or below the current one also discards
            // its message.
            UpdateInnerStatus(message);
        }

        /// <summary>
        /// This function shows a message within the current status.
        /// </summary>
        public void AddInnerStatus(string message)
        {
            // This always increments and may pass CurrentInnerStatusSize; the clamp above keeps
            // the display at 100%.
            CurrentInnerStatusStep++;
            UpdateInnerStatus(message);
        }

        /// <summary>
        /// Function to truncate the strings.
        /// </summary>
        private string TruncateMessage(string message, int size)
        {
            // A size of 0 means no limit. Example: size 70 and a 100-character message give the
            // first 67 characters plus "...", 70 in all.
            if ((size > message.Length) || (size == 0))
                return message;
            // At 3 or less there is no room for the ellipsis, so the text is only cut.
            if (size > 3)
                message = message.Substring(0, size - 3) + "...";
            else
                message = message.Substring(0, size);
            return message;
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // Status is set before Close, so FormClosing keeps Cancel instead of mapping the close
            // reason.
            Status = DialogResult.Cancel;
            Close();
        }

        private void ProgressStatus_Load(object sender, System.EventArgs e)
        {
            // Setup the progress bar.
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
            // From here IsOpen returns true.
            Status = DialogResult.None;

            // Reset all the textual descriptions.
            labelStepDescription.Text = "";
            labelStatusDescription.Text = "";
            CurrentStatusDescription = "";
            CurrentInnerStatusSize = 0;
            // Load clears texts and inner counters but not the bar Maximum values, so ConfigStep
            // and ConfigStatus may be called before the form is shown.
            CurrentInnerStatusStep = 0;
        }

        private void ProgressStatus_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Do not change the status if it is already set.
            if (Status != DialogResult.None)
                return;
            // Otherwise see why we are closing.
            switch (e.CloseReason)
            {
                // Closes caused by the application, an MDI parent or the owner are reported as OK.
                case CloseReason.ApplicationExitCall:
                case CloseReason.MdiFormClosing:
                case CloseReason.FormOwnerClosing:
                    Status = DialogResult.OK;
                    break;
                // Unknown and unlisted reasons are reported as Abort.
                case CloseReason.None:
                default:
                    Status = DialogResult.Abort;
                    break;
                // UserClosing is treated the same as the Cancel button.
                case CloseReason.UserClosing:
                    Status = DialogResult.Cancel;
                    break;
            }    // switch
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressStatus));
            this.progressBarStatus = new System.Windows.Forms.ProgressBar();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelStepDescription = new System.Windows.Forms.Label();
            this.progressBarStep = new System.Windows.Forms.ProgressBar();
            this.labelStatusDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBarStatus
            // 
            this.progressBarStatus.Location = new System.Drawing.Point(19, 67);
            this.progressBarStatus.Name = "progressBarStatus";
            this.progressBarStatus.Size = new System.Drawing.Size(523, 16);
            this.progressBarStatus.TabIndex = 5;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(205, 136);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 25);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelStepDescription
            // 
            this.labelStepDescription.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelStepDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStepDescription.Location = new System.Drawing.Point(19, 36);
            this.labelStepDescription.Name = "labelStepDescription";
            this.labelStepDescription.Size = new System.Drawing.Size(523, 22);
            this.labelStepDescription.TabIndex = 3;
            this.labelStepDescription.Text = "Step Description";
            this.labelStepDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBarStep
            // 
            this.progressBarStep.Location = new System.Drawing.Point(19, 11);
            this.progressBarStep.Name = "progressBarStep";
            this.progressBarStep.Size = new System.Drawing.Size(523, 16);
            this.progressBarStep.TabIndex = 6;
            // 
            // labelStatusDescription
            // 
            this.labelStatusDescription.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelStatusDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatusDescription.Location = new System.Drawing.Point(19, 92);
            this.labelStatusDescription.Name = "labelStatusDescription";
            this.labelStatusDescription.Size = new System.Drawing.Size(523, 22);
            this.labelStatusDescription.TabIndex = 3;
            this.labelStatusDescription.Text = "Status Descripton";
            this.labelStatusDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ProgressStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(558, 169);
            this.Controls.Add(this.progressBarStep);
            this.Controls.Add(this.progressBarStatus);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelStatusDescription);
            this.Controls.Add(this.labelStepDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ProgressStatus";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ProgressStatus_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressStatus_FormClosing);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
