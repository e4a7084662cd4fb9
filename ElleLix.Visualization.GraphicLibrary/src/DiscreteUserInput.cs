/*
 * Shows a dialog that asks the user to write true or false to a discrete link, or writes a value
 * without showing the dialog. Initialize must run first: it stores the link that the button clicks
 * and BypassDialog write through, fills in the message and captions, and picks the default button.
 * WriteValue makes the link's write result the form's DialogResult, so a successful write closes a
 * modal dialog and a failed one keeps it open, unless the write came through BypassDialog.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The dialog of a discrete user input: the message and two buttons, one writing true and one
    /// writing false, captioned with the true and false prompts.
    /// </summary>
    public class DiscreteUserInput : Form
    {
        private readonly Label m_message = new Label();
        private readonly Button m_trueButton = new Button();
        private readonly Button m_falseButton = new Button();
        private readonly Button m_cancelButton = new Button();
        private aaDiscreteUserInputLink m_link;
        private bool m_silentMode;

        public DiscreteUserInput()
        {
            Text = "Discrete User Input";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 110);

            m_message.SetBounds(12, 12, 336, 40);
            m_trueButton.SetBounds(12, 70, 104, 26);
            m_falseButton.SetBounds(128, 70, 104, 26);
            m_cancelButton.SetBounds(244, 70, 104, 26);
            // Cancel closes the dialog without writing, and setting it as CancelButton lets Escape
            // press it.
            m_cancelButton.DialogResult = DialogResult.Cancel;
            m_trueButton.Click += (s, e) => WriteValue(true);
            m_falseButton.Click += (s, e) => WriteValue(false);
            Controls.AddRange(new Control[] { m_message, m_trueButton, m_falseButton, m_cancelButton });
            CancelButton = m_cancelButton;
        }

        /// <summary>
        /// The value text shown for true, e.g. "On".
        /// </summary>
        public string TrueValueString { get; set; } = "True";

        public string FalseValueString { get; set; } = "False";

        public string TruePromptMessage
        {
            get { return m_trueButton.Text; }
            set { m_trueButton.Text = value; }
        }

        public string FalsePromptMessage
        {
            get { return m_falseButton.Text; }
            set { m_falseButton.Text = value; }
        }

        public void Initialize(aaGraphicContainer graphicContainer, aaDiscreteUserInputLink link)
        {
            m_link = link;
            m_message.Text = link.UserMessage;
            // An empty prompt on the link falls back to the value text, so with no true prompt and
            // TrueValueString "On" the true button reads "On".
            TruePromptMessage = string.IsNullOrEmpty(link.TruePromptMessage) ? TrueValueString : link.TruePromptMessage;
            FalsePromptMessage = string.IsNullOrEmpty(link.FalsePromptMessage) ? FalseValueString : link.FalsePromptMessage;
            // The leading "&" makes the caption's first letter the button's Alt-key mnemonic.
            m_cancelButton.Text = "&" + graphicContainer.DialogCancelButtonString;
            // Enter presses the button that writes the opposite of the link's current value, so a
            // link holding true defaults to the false button.
            AcceptButton = link.Value ? m_falseButton : m_trueButton;
        }

        /// <summary>
        /// Writes the value named by the text (the true or false value text, or true/false/1/0)
        /// without showing the dialog.
        /// </summary>
        public void BypassDialog(string sBypassValue)
        {
            m_silentMode = true;
            string text = (sBypassValue ?? string.Empty).Trim();
            // Only the true value text (current culture, any case), "True" in any case or "1"
            // writes true; anything else, including null, empty or "0", writes false. For example,
            // " on " with TrueValueString "On" trims to "on" and writes true.
            bool value = string.Equals(text, TrueValueString, StringComparison.CurrentCultureIgnoreCase)
                || string.Equals(text, bool.TrueString, StringComparison.OrdinalIgnoreCase) || text == "1";
            WriteValue(value);
        }

        private void WriteValue(bool value)
        {
            DialogResult = m_link.WriteData(value);
            if (DialogResult != DialogResult.OK && !m_silentMode)
                DialogResult = DialogResult.None;
        }
    }
}
