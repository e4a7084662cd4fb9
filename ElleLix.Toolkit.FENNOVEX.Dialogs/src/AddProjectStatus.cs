/*
 * A waiting window that polls once per second for a marker file, ProjectCreated.txt, in a Web
 * folder under the parent directory of the given project path, closing when the file appears or a
 * deadline passes. The constructor fixes the deadline from time_out seconds. Load sizes the
 * progress bar to the seconds remaining and starts a one-second timer. Each tick either finds the
 * marker and deletes it, reaches the deadline, or advances the bar one step. ProjectCreated tells
 * the caller after closing whether the marker was seen.
 */
using System;
using System.Windows.Forms;

namespace ElleLix.Toolkit.FENNOVEX
{
    /// <summary>
    /// This displays the progress while waiting for a new FENNOVEX project
    /// to be created, until it is found or the timeout expires.
    /// </summary>
    public class AddProjectStatus : Form
    {
        public AddProjectStatus(string project_path, int time_out)
        {
            InitializeComponent();
            ProjectCreated = false;
            // The deadline is taken at construction, so any delay before Load shortens the wait;
            // with time_out 30 and Load two seconds later, the bar maximum is 28.
            _expiration_time = DateTime.Now.AddSeconds(time_out);
            _project_path = project_path;
            _timer = new System.Windows.Forms.Timer();
        }

        /// <summary>Handle completion of the status timeout.</summary>
        private void FinalizeWindow()
        {
            // Stopping the timer first keeps further ticks from running against a form that is
            // closing.
            _timer.Stop();
            this.Close();
        }

        /// <summary>Handle Cancel button pressed.</summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            FinalizeWindow();
        }

        /// <summary>Returns the remaining seconds before timeout.</summary>
        private int GetRemainingSeconds()
        {
            int result;
            DateTime now = DateTime.Now;
            if (_expiration_time <= now)
            {
                result = 0;
            }
            else
            {
                TimeSpan timeLeft = _expiration_time.Subtract(now);
                // Whole hours, minutes and seconds are summed and the fraction is dropped, so 90.4
                // seconds left gives 0*3600 + 1*60 + 30 = 90.
                result = timeLeft.Seconds + timeLeft.Minutes * 60 + timeLeft.Hours * 3600;
            }
            return result;
        }

        /// <summary>Called when the time tickes.</summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            // Note that the path is hard-coded and depends on the WE syntax.
            string path = System.IO.Directory.GetParent(_project_path) + @"\Web\ProjectCreated.txt";
            // Refreshed on every tick, so after Cancel the property holds the last tick's result,
            // or false if no tick ran.
            ProjectCreated = System.IO.File.Exists(path);
            int secondsLeft = GetRemainingSeconds();
            if (ProjectCreated || (secondsLeft == 0))
            {
                // The file is checked again because the timeout branch can be reached without it;
                // deleting it consumes the marker so a later poll on the same path starts clean.
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
                FinalizeWindow();
            }
            else
            {
                // One step per one-second tick, so the bar roughly tracks elapsed seconds against
                // the Maximum set in Load.
                progressBarStatus.PerformStep();
            }
        }

        /// <summary>Set if a project file was found.</summary>
        public bool ProjectCreated { get; set; }

        /// <summary>Called when windows loads.</summary>
        private void AddProjectStatus_Load(object sender, EventArgs e)
        {
            progressBarStatus.Style = ProgressBarStyle.Continuous;
            // If the deadline has already passed, Maximum is 0 and the first tick closes the
            // window.
            progressBarStatus.Maximum = GetRemainingSeconds();
            progressBarStatus.Minimum = 0;
            progressBarStatus.Visible = true;
            progressBarStatus.Step = 1;
            progressBarStatus.Value = 0;
            _timer.Interval = 1000;
            // The tick handler is attached here, so polling starts only once the form has loaded.
            _timer.Tick += new System.EventHandler(_timer_Tick);
            _timer.Start();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddProjectStatus));
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.progressBarStatus = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // labelStatus
            // 
            this.labelStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.Location = new System.Drawing.Point(26, 17);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(622, 122);
            this.labelStatus.TabIndex = 0;
            this.labelStatus.Text = resources.GetString("labelStatus.Text");
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(262, 188);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 25);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // progressBarStatus
            // 
            this.progressBarStatus.Location = new System.Drawing.Point(26, 156);
            this.progressBarStatus.Name = "progressBarStatus";
            this.progressBarStatus.Size = new System.Drawing.Size(622, 16);
            this.progressBarStatus.TabIndex = 2;
            // 
            // AddProjectStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(675, 225);
            this.Controls.Add(this.progressBarStatus);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AddProjectStatus";
            this.Text = "New Project Status";
            this.Load += new System.EventHandler(this.AddProjectStatus_Load);
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Timer _timer;
        private System.DateTime _expiration_time;
        private string _project_path;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label labelStatus;
        private Button buttonCancel;
        private ProgressBar progressBarStatus;

    } // AddProjectStatus.
}
