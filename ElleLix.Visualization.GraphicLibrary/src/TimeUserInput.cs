/*
 * Shows a modal dialog with a date and time picker and writes the picked time through the link.
 * Initialize sets the texts, chooses the picker format from the current culture and the link's
 * display type, and loads the starting value. The OK button then hands the picker's value to the
 * link's WriteData, and its result becomes the dialog result, so Initialize must run first.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The dialog of a time user input: the message and a date and time picker showing the
    /// current value (or the current time), formatted as the display type says.
    /// </summary>
    public class TimeUserInput : Form
    {
        private readonly Label m_message = new Label();
        private readonly DateTimePicker m_picker = new DateTimePicker();
        private readonly Button m_okButton = new Button();
        private readonly Button m_cancelButton = new Button();
        private aaTimeUserInputLink m_link;

        public TimeUserInput()
        {
            Text = "Time User Input";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(340, 120);

            m_message.SetBounds(12, 12, 316, 30);
            m_picker.SetBounds(12, 48, 316, 20);
            // Custom is needed for the CustomFormat set in Initialize to take effect.
            m_picker.Format = DateTimePickerFormat.Custom;
            m_okButton.SetBounds(172, 84, 75, 26);
            m_cancelButton.SetBounds(253, 84, 75, 26);
            m_cancelButton.DialogResult = DialogResult.Cancel;
            m_okButton.Click += (s, e) =>
            {
                // A result of None keeps the modal dialog open.
                DialogResult = m_link.WriteData(m_picker.Value);
            };
            Controls.AddRange(new Control[] { m_message, m_picker, m_okButton, m_cancelButton });
            AcceptButton = m_okButton;
            CancelButton = m_cancelButton;
        }

        /// <summary>
        /// The time shown in the picker.
        /// </summary>
        public DateTime Value
        {
            get { return m_picker.Value; }
        }

        public void Initialize(aaGraphicContainer graphicContainer, aaTimeUserInputLink link, aaLocalizedTimeInputStrings timeInputStrings)
        {
            m_link = link;
            m_message.Text = link.UserMessage;
            m_okButton.Text = "&" + timeInputStrings.OK;
            m_cancelButton.Text = "&" + timeInputStrings.Cancel;
            System.Globalization.DateTimeFormatInfo format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
            // DateOnly shows only the short date, TimeOfDay shows only a time, and any other type
            // shows both; ShowSeconds picks the long time pattern over the short one.
            if (link.DateTimeDisplayType == eDateTimeDisplayType.DateOnly)
                m_picker.CustomFormat = format.ShortDatePattern;
            else if (link.DateTimeDisplayType == eDateTimeDisplayType.TimeOfDay)
                m_picker.CustomFormat = link.ShowSeconds ? format.LongTimePattern : format.ShortTimePattern;
            else
                m_picker.CustomFormat = format.ShortDatePattern + " " + (link.ShowSeconds ? format.LongTimePattern : format.ShortTimePattern);
            // CurrentTimeAsDefault ignores the link's value and starts at the local current time.
            DateTime value = link.CurrentTimeAsDefault ? DateTime.Now : link.Value;
            // Setting Value outside MinDate to MaxDate throws, so such a value is skipped and the
            // picker keeps the value it started with.
            if (value >= m_picker.MinDate && value <= m_picker.MaxDate)
                m_picker.Value = value;
        }
    }
}
