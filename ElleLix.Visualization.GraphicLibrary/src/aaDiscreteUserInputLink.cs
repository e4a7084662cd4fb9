namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The link of a discrete user input: true or false, each with its prompt.
    /// </summary>
    public class aaDiscreteUserInputLink : aaUserInputLink
    {
        public bool Value { get; set; }

        public string TruePromptMessage { get; set; } = string.Empty;

        public string FalsePromptMessage { get; set; } = string.Empty;

        public override void Initialize(aaGraphicContainer graphicContainer, aaData dataValue, int referenceUserDefinedOrdinal, aaGraphicElement ge)
        {
            base.Initialize(graphicContainer, dataValue, referenceUserDefinedOrdinal, ge);
            // A value that cannot be read as a boolean leaves Value unchanged and is reported
            // through ConversionFailed instead of throwing.
            try
            {
                if (dataValue != null)
                    Value = dataValue.Boolean;
            }
            catch (Exception)
            {
                ConversionFailed();
            }
        }

        /// <summary>
        /// Value changes only when Write returns OK. A cancelled or failed write keeps the old
        /// value.
        /// </summary>
        public DialogResult WriteData(bool value)
        {
            DialogResult result = Write(new aaData(value), value.ToString());
            if (result == DialogResult.OK)
                Value = value;
            return result;
        }
    }
}
