namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Windows.Forms;

    /// <summary>
    /// The link of a string user input, which may hide what is typed.
    /// </summary>
    public class aaStringUserInputLink : aaUserInputLink
    {
        public string Value { get; set; } = string.Empty;

        public eEchoCharacterType EchoCharacterType { get; set; } = eEchoCharacterType.Yes;

        /// <summary>
        /// The character shown for each typed character when the echo is Password.
        /// </summary>
        public char PasswordChar { get; set; } = '*';

        /// <summary>
        /// True when the value is written encrypted by the data provider.
        /// </summary>
        public bool Encrypt { get; set; }

        public override void Initialize(aaGraphicContainer graphicContainer, aaData dataValue, int referenceUserDefinedOrdinal, aaGraphicElement ge)
        {
            base.Initialize(graphicContainer, dataValue, referenceUserDefinedOrdinal, ge);
            if (dataValue != null)
                Value = dataValue.String;
        }

        public DialogResult WriteData(string value)
        {
            DialogResult result = Write(new aaData(value ?? string.Empty), value);
            if (result == DialogResult.OK)
                Value = value;
            return result;
        }
    }
}
