/*
 * Shows a modal dialog for typing a new string value and writes it through the link it was given.
 * Initialize must run before the OK button or BypassDialog, since both end in WriteValue, which
 * calls the link's WriteData. The value WriteData returns becomes the dialog result, and a result
 * of None keeps the modal dialog open. When echo is off, the current value is shown masked at its
 * own length, and the new value box hides what is typed.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The dialog of a string user input: the message, the current value and a box for the new
    /// value, which hides the typed characters when the echo is Password or No.
    /// </summary>
    public class StringUserInput : Form
    {
        private readonly Label m_message = new Label();
        private readonly Label m_currentLabel = new Label();
        private readonly TextBox m_currentValue = new TextBox();
        private readonly Label m_newLabel = new Label();
        private readonly TextBox m_newValue = new TextBox();
        private readonly Button m_okButton = new Button();
        private readonly Button m_cancelButton = new Button();
        private aaStringUserInputLink m_link;

        public StringUserInput()
        {
            Text = "String User Input";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 150);

            m_message.SetBounds(12, 12, 376, 30);
            m_currentLabel.SetBounds(12, 48, 100, 20);
            m_currentValue.SetBounds(120, 46, 268, 20);
            m_currentValue.ReadOnly = true;
            m_newLabel.SetBounds(12, 78, 100, 20);
            m_newValue.SetBounds(120, 76, 268, 20);
            m_okButton.SetBounds(232, 112, 75, 26);
            m_cancelButton.SetBounds(313, 112, 75, 26);
            // Cancel closes the dialog with DialogResult.Cancel and never calls WriteData.
            m_cancelButton.DialogResult = DialogResult.Cancel;
            m_okButton.Click += (s, e) => WriteValue();
            Controls.AddRange(new Control[] { m_message, m_currentLabel, m_currentValue, m_newLabel, m_newValue, m_okButton, m_cancelButton });
            // Enter clicks OK and so runs WriteValue; Escape clicks Cancel.
            AcceptButton = m_okButton;
            CancelButton = m_cancelButton;
        }

        /// <summary>
        /// The box the new value is typed in.
        /// </summary>
        public string NewValue
        {
            get { return m_newValue.Text; }
        }

        public void Initialize(aaGraphicContainer graphicContainer, aaStringUserInputLink link)
        {
            m_link = link;
            m_message.Text = link.UserMessage;
            m_currentLabel.Text = graphicContainer.UserInputCurrentValueString + ":";
            m_newLabel.Text = graphicContainer.UserInputNewValueString + ":";
            // The & turns the first letter of each button text into its Alt mnemonic.
            m_okButton.Text = "&" + graphicContainer.DialogOKButtonString;
            m_cancelButton.Text = "&" + graphicContainer.DialogCancelButtonString;
            if (link.EchoCharacterType == eEchoCharacterType.Yes)
            {
                m_currentValue.Text = link.Value;
            }
            else
            {
                // Password masks with the link's character and any other non-Yes echo masks with a
                // space; e.g. the value "abc" under Password with '*' shows "***", and under No it
                // shows three spaces.
                char hidden = link.EchoCharacterType == eEchoCharacterType.Password ? link.PasswordChar : ' ';
                m_currentValue.Text = new string(hidden, link.Value.Length);
                m_newValue.PasswordChar = hidden;
            }
            // When a printable key opened the dialog, that key becomes the first character of the
            // new value and the caret goes after it; e.g. KeyPressed 65 gives "A" with
            // SelectionStart 1, while control keys such as Enter are skipped.
            if (link.KeyPressed > 0 && !char.IsControl((char)link.KeyPressed))
            {
                m_newValue.Text = ((char)link.KeyPressed).ToString();
                m_newValue.SelectionStart = m_newValue.Text.Length;
            }
        }

        public void BypassDialog(string sBypassValue)
        {
            // Writes the given value without waiting for the user; the result of the write still
            // lands in DialogResult.
            m_newValue.Text = sBypassValue;
            WriteValue();
        }

        private void WriteValue()
        {
            DialogResult = m_link.WriteData(m_newValue.Text);
            // Any result but OK puts the focus back in the new value box so the entry can be
            // corrected.
            if (DialogResult != DialogResult.OK)
                m_newValue.Focus();
        }
    }
}
