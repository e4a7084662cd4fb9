/*
 * A modal Windows Forms dialog that edits a signed TimeSpan held by an aaElapsedTimeUserInputLink.
 * Initialize reads the link's value and splits its magnitude into day, hour, minute, second and
 * millisecond up-down fields. It puts the sign on the plus/minus toggle and applies localized
 * captions. btnOK_Click rebuilds the span from the fields, reapplies the sign from m_buttonPressed
 * and writes it back through the link, hiding the dialog only on success. Theme colours are read
 * at construction and again on theme or system colour changes, then painted as a horizontal
 * gradient.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ElleLix.CommonUI.ThemeColor;
using ElleLix.Visualization.GraphicLibraryPublic;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A Simple User Input Dialog class for ElapsedTime type which is used in the Runtime.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ElapsedTimeUserInput : System.Windows.Forms.Form
    {
        #region Class Data
        /// <summary>
        /// Associated ElapsedTime User Input Link Object
        /// </summary>
        protected aaElapsedTimeUserInputLink m_link = null;

        private Font m_uiFont = null;

        protected bool m_ignoreKeyPress = false;
        protected bool m_isBackspace = false;

        protected String m_text = String.Empty;

        /// <summary>
        /// Color.Empty only until the constructor calls UpdateThemeColors, which fills both ends of
        /// the gradient.
        /// </summary>
        private Color m_dialogBackColor1 = Color.Empty;
        private Color m_dialogBackColor2 = Color.Empty;

        /// <summary>
        /// Passed as the second argument of m_link.WriteData; nothing in this class changes it from
        /// false.
        /// </summary>
        private bool m_bSilentMode = false;

        /// <summary>
        /// Cancel has no handler: its DialogResult.Cancel and the form's CancelButton setting close
        /// the dialog without writing.
        /// </summary>
        protected System.Windows.Forms.Button btnCancel;
        protected System.Windows.Forms.Button btnOK;

        private CustomBorderPanel panel1;

        /// <summary>
        /// Read-only, borderless and skipped by Tab; Initialize fills it with the link's
        /// UserMessage.
        /// </summary>
        private System.Windows.Forms.TextBox txtMessage;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        protected System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.Label labelCurrentValue;

        /// <summary>
        /// One-pixel gray strips that frame the input row above and below.
        /// </summary>
        private System.Windows.Forms.Panel m_separator1;
        private System.Windows.Forms.Panel m_separator2;

        protected System.Windows.Forms.Label m_milliSecondsLabel;
        /// <summary>
        /// The Maximum values (999, 10675199, 59, 59, 23) and the default Minimum of zero bound
        /// each field, so the fields only ever hold a non-negative magnitude.
        /// </summary>
        private System.Windows.Forms.NumericUpDown m_milliSecondsNumericUpDown;
        protected System.Windows.Forms.Label m_secondsLabel;
        private System.Windows.Forms.NumericUpDown m_daysNumericUpDown;
        protected System.Windows.Forms.Label m_minuteLabel;
        protected System.Windows.Forms.Label m_elapsedTimeLabel;
        private System.Windows.Forms.NumericUpDown m_secondsNumericUpDown;
        protected System.Windows.Forms.Label m_hourLabel;
        protected System.Windows.Forms.Label m_dayLabel;
        private System.Windows.Forms.NumericUpDown m_minuteNumericUpDown;
        private System.Windows.Forms.NumericUpDown m_hourNumericUpDown;
        private System.Windows.Forms.Button btnPlusMinus;

        /// <summary>
        /// True means the entered span is negative; SetPlusMinusBtnState changes it together with
        /// the button caption.
        /// </summary>
        private bool m_buttonPressed = false;

        #endregion

        #region Public Methods

        /// <summary>
        /// The form owns m_uiFont: it is created here and disposed at the end of Dispose.
        /// </summary>
        public ElapsedTimeUserInput()
        {
            // Must run first, because the lines after it use panel1 and the other controls that it
            // creates.
            InitializeComponent();

            m_uiFont = new Font("Tahoma", 8.0f);

            // Controls that set no font of their own inherit this one; the up-down fields and
            // btnPlusMinus keep their own 24 pt fonts.
            this.Font = m_uiFont;
            panel1.PanelBorderStyle = eBorderStyle.FixedSingle;
            // Runs after InitializeComponent because it writes colours to panel1 and txtMessage.
            UpdateThemeColors();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            
                            // A new delegate instance removes the handler added in
                            // InitializeComponent, because delegates compare equal by target and
                            // method.
                            btnOK.Click -= new EventHandler(btnOK_Click);
                            btnPlusMinus.Click -= new System.EventHandler(btnPlusMinus_OnClick);                          
                            // The base call disposes the child controls before the shared font is
                            // released below.
                            base.Dispose(disposing);
            
            // Resetting the form font drops its reference to m_uiFont before that font is disposed
            // below.
            this.ResetFont();
    
            // Nulling the field after disposal means a second Dispose call skips this block.
            if(m_uiFont != null)
            {
                m_uiFont.Dispose();
                m_uiFont = null;
            }
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        protected void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.panel1 = new CustomBorderPanel();
            this.btnPlusMinus = new System.Windows.Forms.Button();
            this.m_milliSecondsLabel = new System.Windows.Forms.Label();
            this.m_milliSecondsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_secondsLabel = new System.Windows.Forms.Label();
            this.m_daysNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_minuteLabel = new System.Windows.Forms.Label();
            this.m_elapsedTimeLabel = new System.Windows.Forms.Label();
            this.m_secondsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_hourLabel = new System.Windows.Forms.Label();
            this.m_dayLabel = new System.Windows.Forms.Label();
            this.m_minuteNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_hourNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_separator2 = new System.Windows.Forms.Panel();
            this.m_separator1 = new System.Windows.Forms.Panel();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.labelCurrentValue = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_milliSecondsNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_daysNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_secondsNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_minuteNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_hourNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(402, 201);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(140, 80);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOK.Location = new System.Drawing.Point(249, 201);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(140, 80);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.btnPlusMinus);
            this.panel1.Controls.Add(this.m_milliSecondsLabel);
            this.panel1.Controls.Add(this.m_milliSecondsNumericUpDown);
            this.panel1.Controls.Add(this.m_secondsLabel);
            this.panel1.Controls.Add(this.m_daysNumericUpDown);
            this.panel1.Controls.Add(this.m_minuteLabel);
            this.panel1.Controls.Add(this.m_elapsedTimeLabel);
            this.panel1.Controls.Add(this.m_secondsNumericUpDown);
            this.panel1.Controls.Add(this.m_hourLabel);
            this.panel1.Controls.Add(this.m_dayLabel);
            this.panel1.Controls.Add(this.m_minuteNumericUpDown);
            this.panel1.Controls.Add(this.m_hourNumericUpDown);
            this.panel1.Controls.Add(this.m_separator2);
            this.panel1.Controls.Add(this.m_separator1);
            this.panel1.Controls.Add(this.txtMessage);
            this.panel1.Location = new System.Drawing.Point(8, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(534, 182);
            this.panel1.TabIndex = 0;
            // 
            // btnPlusMinus
            // 
            this.btnPlusMinus.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPlusMinus.Location = new System.Drawing.Point(7, 112);
            this.btnPlusMinus.Name = "btnPlusMinus";
            this.btnPlusMinus.Size = new System.Drawing.Size(44, 44);
            this.btnPlusMinus.TabIndex = 0;
            this.btnPlusMinus.Text = "+";
            this.btnPlusMinus.UseVisualStyleBackColor = true;
            this.btnPlusMinus.Click += new System.EventHandler(this.btnPlusMinus_OnClick);
            // 
            // m_milliSecondsLabel
            // 
            this.m_milliSecondsLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_milliSecondsLabel.Location = new System.Drawing.Point(441, 88);
            this.m_milliSecondsLabel.Name = "m_milliSecondsLabel";
            this.m_milliSecondsLabel.Size = new System.Drawing.Size(56, 23);
            this.m_milliSecondsLabel.TabIndex = 9;
            this.m_milliSecondsLabel.Text = "&MilliSec.";
            this.m_milliSecondsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_milliSecondsNumericUpDown
            // 
            this.m_milliSecondsNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_milliSecondsNumericUpDown.Location = new System.Drawing.Point(441, 112);
            this.m_milliSecondsNumericUpDown.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.m_milliSecondsNumericUpDown.Name = "m_milliSecondsNumericUpDown";
            this.m_milliSecondsNumericUpDown.Size = new System.Drawing.Size(80, 44);
            this.m_milliSecondsNumericUpDown.TabIndex = 10;
            // 
            // m_secondsLabel
            // 
            this.m_secondsLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_secondsLabel.Location = new System.Drawing.Point(371, 88);
            this.m_secondsLabel.Name = "m_secondsLabel";
            this.m_secondsLabel.Size = new System.Drawing.Size(56, 23);
            this.m_secondsLabel.TabIndex = 7;
            this.m_secondsLabel.Text = "&Seconds";
            this.m_secondsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_daysNumericUpDown
            // 
            this.m_daysNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_daysNumericUpDown.Location = new System.Drawing.Point(61, 112);
            this.m_daysNumericUpDown.Maximum = new decimal(new int[] {
            10675199,
            0,
            0,
            0});
            this.m_daysNumericUpDown.Name = "m_daysNumericUpDown";
            this.m_daysNumericUpDown.Size = new System.Drawing.Size(160, 44);
            this.m_daysNumericUpDown.TabIndex = 2;
            // 
            // m_minuteLabel
            // 
            this.m_minuteLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_minuteLabel.Location = new System.Drawing.Point(301, 88);
            this.m_minuteLabel.Name = "m_minuteLabel";
            this.m_minuteLabel.Size = new System.Drawing.Size(56, 23);
            this.m_minuteLabel.TabIndex = 5;
            this.m_minuteLabel.Text = "M&inute";
            this.m_minuteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_elapsedTimeLabel
            // 
            this.m_elapsedTimeLabel.AutoSize = true;
            this.m_elapsedTimeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_elapsedTimeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_elapsedTimeLabel.Location = new System.Drawing.Point(10, 67);
            this.m_elapsedTimeLabel.Name = "m_elapsedTimeLabel";
            this.m_elapsedTimeLabel.Size = new System.Drawing.Size(81, 13);
            this.m_elapsedTimeLabel.TabIndex = 0;
            this.m_elapsedTimeLabel.Text = "Elapsed Time";
            this.m_elapsedTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_secondsNumericUpDown
            // 
            this.m_secondsNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_secondsNumericUpDown.Location = new System.Drawing.Point(371, 112);
            this.m_secondsNumericUpDown.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.m_secondsNumericUpDown.Name = "m_secondsNumericUpDown";
            this.m_secondsNumericUpDown.Size = new System.Drawing.Size(60, 44);
            this.m_secondsNumericUpDown.TabIndex = 8;
            // 
            // m_hourLabel
            // 
            this.m_hourLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_hourLabel.Location = new System.Drawing.Point(231, 88);
            this.m_hourLabel.Name = "m_hourLabel";
            this.m_hourLabel.Size = new System.Drawing.Size(56, 23);
            this.m_hourLabel.TabIndex = 3;
            this.m_hourLabel.Text = "&Hour";
            this.m_hourLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_dayLabel
            // 
            this.m_dayLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_dayLabel.Location = new System.Drawing.Point(61, 88);
            this.m_dayLabel.Name = "m_dayLabel";
            this.m_dayLabel.Size = new System.Drawing.Size(56, 23);
            this.m_dayLabel.TabIndex = 1;
            this.m_dayLabel.Text = "&Days";
            this.m_dayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_minuteNumericUpDown
            // 
            this.m_minuteNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_minuteNumericUpDown.Location = new System.Drawing.Point(301, 112);
            this.m_minuteNumericUpDown.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.m_minuteNumericUpDown.Name = "m_minuteNumericUpDown";
            this.m_minuteNumericUpDown.Size = new System.Drawing.Size(60, 44);
            this.m_minuteNumericUpDown.TabIndex = 6;
            // 
            // m_hourNumericUpDown
            // 
            this.m_hourNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_hourNumericUpDown.Location = new System.Drawing.Point(231, 112);
            this.m_hourNumericUpDown.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.m_hourNumericUpDown.Name = "m_hourNumericUpDown";
            this.m_hourNumericUpDown.Size = new System.Drawing.Size(60, 44);
            this.m_hourNumericUpDown.TabIndex = 4;
            // 
            // m_separator2
            // 
            this.m_separator2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_separator2.BackColor = System.Drawing.Color.Gray;
            this.m_separator2.Location = new System.Drawing.Point(7, 172);
            this.m_separator2.Name = "m_separator2";
            this.m_separator2.Size = new System.Drawing.Size(515, 1);
            this.m_separator2.TabIndex = 13;
            // 
            // m_separator1
            // 
            this.m_separator1.BackColor = System.Drawing.Color.Gray;
            this.m_separator1.Location = new System.Drawing.Point(7, 56);
            this.m_separator1.Name = "m_separator1";
            this.m_separator1.Size = new System.Drawing.Size(515, 1);
            this.m_separator1.TabIndex = 12;
            // 
            // txtMessage
            // 
            this.txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMessage.Location = new System.Drawing.Point(7, 7);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.Size = new System.Drawing.Size(514, 42);
            this.txtMessage.TabIndex = 100;
            this.txtMessage.TabStop = false;
            // 
            // labelCurrentValue
            // 
            this.labelCurrentValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelCurrentValue.Location = new System.Drawing.Point(8, 55);
            this.labelCurrentValue.Name = "labelCurrentValue";
            this.labelCurrentValue.Size = new System.Drawing.Size(88, 23);
            this.labelCurrentValue.TabIndex = 1;
            this.labelCurrentValue.Text = "Date ";
            this.labelCurrentValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ElapsedTimeUserInput
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(550, 288);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ElapsedTimeUserInput";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Elapsed Time User Input";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_milliSecondsNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_daysNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_secondsNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_minuteNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_hourNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        #region Public member functions

        /// <summary>
        /// Initialize the UserInput UI
        /// Values
        /// Strings
        /// etc.
        /// </summary>
        public void Initialize(aaGraphicContainer graphicContainer, aaElapsedTimeUserInputLink link, aaLocalizedTimeInputStrings TimeInputStrings)
        {
            try
            {
                // store the link
                m_link = link;

                // get the value from the link
                TimeSpan timeSpanvalue = m_link.Value;
                // The up-down fields cannot go below zero, so a negative span is shown as its
                // magnitude with the sign on the plus/minus button. For example, -01:30:00 shows
                // "-" with 1 hour and 30 minutes. For TimeSpan.MinValue, Math.Abs throws
                // OverflowException, which the catch below logs.
                if (timeSpanvalue.Ticks < 0)
                {
                    Int64 absValue = Math.Abs(timeSpanvalue.Ticks);                

                    timeSpanvalue = new TimeSpan(absValue);
                    // A non-negative value leaves the flag as it was, which is false on a newly
                    // constructed form.
                    this.SetPlusMinusBtnState(true);
                }

                // Each part fits its field's Maximum: days up to 10675199, which is
                // TimeSpan.MaxValue.Days, and hours, minutes, seconds and milliseconds up to 23,
                // 59, 59 and 999. Ticks below one millisecond are dropped. For example,
                // 1.02:03:04.5678 fills 1, 2, 3, 4 and 567.
                m_daysNumericUpDown.Value = timeSpanvalue.Days;
                m_hourNumericUpDown.Value = timeSpanvalue.Hours;
                m_minuteNumericUpDown.Value = timeSpanvalue.Minutes;
                m_secondsNumericUpDown.Value = timeSpanvalue.Seconds;
                m_milliSecondsNumericUpDown.Value = timeSpanvalue.Milliseconds;

                // Hidden fields still hold the loaded values. btnOK_Click zeroes them instead of
                // writing them back.
                Boolean show = m_link.ShowDays;

                m_dayLabel.Visible = show;
                m_daysNumericUpDown.Visible = show;

                show = m_link.ShowMilliSeconds;

                m_milliSecondsLabel.Visible = show;
                m_milliSecondsNumericUpDown.Visible = show;

                // Localize the UI strings
                m_elapsedTimeLabel.Text = TimeInputStrings.Elapsed_Time;
                m_dayLabel.Text = TimeInputStrings.Days;
                m_minuteLabel.Text = TimeInputStrings.Minute;
                m_secondsLabel.Text = TimeInputStrings.Seconds;
                m_milliSecondsLabel.Text = TimeInputStrings.MilliSec;
                m_hourLabel.Text = TimeInputStrings.Hour;
                // The "&" prefix makes the first letter of each caption its Alt mnemonic.
                btnOK.Text = "&" + TimeInputStrings.OK;
                btnCancel.Text = "&" + TimeInputStrings.Cancel;
                // The message box is read-only, so this text is only displayed.
                txtMessage.Text = m_link.UserMessage;
                
            }
            catch (SystemException ex)
            {
                // On failure the error is only logged, and the dialog keeps whatever fields were
                // already filled.
                Logger.LogError(String.Format("Initialize failed for following reason -{0}", ex.Message));
            }

        }

        /// <summary>
        /// Bypass the Dialog and use the bypass value, without UI interections
        /// </summary>
        /// <param name="dtBypassValue">The System.DateTime to write directly</param>
        public void BypassDialog(System.DateTime dtBypassValue)
        {
            //Not Used
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Event handler for clicking on the OK button
        /// </summary>
        protected void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The casts from decimal cannot overflow, since every field's Maximum fits in an
                // int and its value has no fraction.
                int days = (int)m_daysNumericUpDown.Value;
                int hrs = (int)m_hourNumericUpDown.Value;
                int minutes = (int)m_minuteNumericUpDown.Value;
                int seconds = (int)m_secondsNumericUpDown.Value;
                int milliSecond = (int)m_milliSecondsNumericUpDown.Value;

                // With ShowDays off, a loaded 2.01:00:00 is written back as 01:00:00.
                if (!m_link.ShowDays)
                {
                    days = 0;
                }

                if (!m_link.ShowMilliSeconds)
                {
                    // With ShowMilliSeconds off, a loaded 00:00:01.250 is written back as
                    // 00:00:01.
                    milliSecond = 0;
                }

                // For example, 1 day, 2 h, 3 min, 4 s and 5 ms give 1.02:03:04.0050000. With
                // 10675199 days and any further hours, the total passes TimeSpan.MaxValue and the
                // constructor throws ArgumentOutOfRangeException, which the catch shows to the
                // user.
                TimeSpan ts = new TimeSpan(days, hrs, minutes, seconds, milliSecond);

                // The sign is applied last because the fields hold only non-negative parts.
                if (m_buttonPressed)
                {
                    // Negation cannot overflow: the largest span built here is at most
                    // TimeSpan.MaxValue, and -long.MaxValue is a valid tick count.
                    Int64 value = ts.Ticks * -1;
                    ts = new TimeSpan(value);
                }

                // The dialog is hidden only after a write that succeeded, so a write that throws or
                // is refused (None) leaves it open.
                this.DialogResult = m_link.WriteData(ts, m_bSilentMode);
                if (this.DialogResult == DialogResult.OK)
                {
                    Hide();
                }
            }
            catch (SystemException ex)
            {
                // The message box is owned by this dialog, so it stays in front of it while the
                // dialog remains open for correction.
                MessageBox.Show(this, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The failure is logged at info level, because the user has already seen it in the
                // message box.
                Logger.LogInfo(String.Format(" Elapsed Time UserInput Animation -{0}", ex.Message));
                // btnOK has DialogResult.OK, which is set before this handler runs. Resetting it
                // to None stops the modal dialog from closing on error.
                this.DialogResult = DialogResult.None;
            }
        }

        #region Theme Color Methods
        /// <summary>
        /// Get color values from the theme color manager.
        /// </summary>
        private void UpdateThemeColors()
        {
            // These two colours are the gradient ends painted by OnPaintBackground.
            m_dialogBackColor1 = aaThemeColor.GetColor(EUserInterfacePart.aaUserInputDialogBackGround1);
            m_dialogBackColor2 = aaThemeColor.GetColor(EUserInterfacePart.aaUserInputDialogBackGround2);

            // The panel and the message box share the menu background, so the read-only text has
            // no visible box of its own.
            panel1.BorderColor = aaThemeColor.GetColor(EUserInterfacePart.aaMenu);
            panel1.BackColor = aaThemeColor.GetColor(EUserInterfacePart.aaMenuBackGround);
            txtMessage.BackColor = aaThemeColor.GetColor(EUserInterfacePart.aaMenuBackGround);
        }

        /// <summary>
        /// Overriding OnPaintBackGround as we need to override the behavior of standard form.
        /// </summary>
        /// <param name="pevent">PaintEventArgs</param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Fill the background with gradient style.
            using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, m_dialogBackColor1, m_dialogBackColor2, System.Drawing.Drawing2D.LinearGradientMode.Horizontal))
            {
                // A new brush is made and disposed on each paint, so colours changed by
                // UpdateThemeColors show on the next repaint; nothing here forces that repaint.
                pevent.Graphics.FillRectangle(brush, 0, 0, this.Width, this.Height);
            }
        }

        /// <summary>
        /// Override WndProc to refresh the theme colors when the Theme changes.
        /// </summary>
        /// <param name="m">Windows message.</param>
        protected override void WndProc(ref Message m)
        {

            // The provider is refreshed before UpdateThemeColors so that the new theme's colours
            // are read.
            if (m.Msg == SystemMessage.WM_THEMECHANGED)
            {
                // Notify aaThemeColor to refresh the theme colors.
                if (aaThemeColor.ThemeColorProvider != null)
                {
                    aaThemeColor.ThemeColorProvider.OnThemeChanged();
                }

                UpdateThemeColors();
            }

            // Every message, including the theme change, still gets the default form handling.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Override OnSystemColorChanged to refresh the ThemeColors.
        /// </summary>
        /// <param name="e">EventArgs e.</param>
        protected override void OnSystemColorsChanged(EventArgs e)
        {
            // Notify aaThemeColor to refresh the theme colors.
            if (aaThemeColor.ThemeColorProvider != null)
            {
                aaThemeColor.ThemeColorProvider.OnThemeChanged();
            }

            // Same refresh order as in WndProc: the provider first, then the colours are read
            // again.
            UpdateThemeColors();
            base.OnSystemColorsChanged(e);
        }

        #endregion Theme Color Methods

        /// <summary>
        /// Each click flips the sign; the field values are not changed.
        /// </summary>
        private void btnPlusMinus_OnClick(object sender, EventArgs e)
        {
            // m_buttonPressed decides in btnOK_Click whether the entered span is negated.
            this.SetPlusMinusBtnState(!this.m_buttonPressed);
        }

        /// <summary>
        /// Keeps the sign flag and the button caption in step.
        /// </summary>
        private void SetPlusMinusBtnState(bool buttonPressed)
        {
            this.m_buttonPressed = buttonPressed;
            // The caption shows the sign that btnOK_Click will apply, "-" for negative and "+"
            // otherwise.
            this.btnPlusMinus.Text = this.m_buttonPressed ? "-" : "+";
        }

        #endregion
    }
}
