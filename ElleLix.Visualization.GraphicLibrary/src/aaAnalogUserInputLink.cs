namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;

    /// <summary>
    /// The link of an analog user input: a number within optional limits (NaN for none).
    /// </summary>
    public class aaAnalogUserInputLink : aaUserInputLink
    {
        public double Value { get; set; }

        public double MinValue { get; set; } = double.NaN;

        public double MaxValue { get; set; } = double.NaN;

        /// <summary>
        /// The format numbers are shown with.
        /// </summary>
        public string NumberFormat { get; set; } = "G";

        public override void Initialize(aaGraphicContainer graphicContainer, aaData dataValue, int referenceUserDefinedOrdinal, aaGraphicElement ge)
        {
            base.Initialize(graphicContainer, dataValue, referenceUserDefinedOrdinal, ge);
            try
            {
                if (dataValue != null)
                    Value = dataValue.Double;
            }
            catch (Exception)
            {
                ConversionFailed();
            }
        }

        /// <summary>
        /// Writes the typed number when it is a number within the limits. Otherwise tells why
        /// (unless silent) and returns None.
        /// </summary>
        public DialogResult WriteData(string text, bool silentMode)
        {
            double value;
            string error = null;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                error = aaGraphicLibraryResource.GetString("MustBeFloat");
            else if (!double.IsNaN(MinValue) && value < MinValue)
                error = string.Format(aaGraphicLibraryResource.GetString("FloatTooSmall"), MinValue.ToString(NumberFormat, CultureInfo.CurrentCulture));
            else if (!double.IsNaN(MaxValue) && value > MaxValue)
                error = string.Format(aaGraphicLibraryResource.GetString("FloatTooLarge"), MaxValue.ToString(NumberFormat, CultureInfo.CurrentCulture));
            if (error != null)
            {
                if (!silentMode)
                    new ErrorDialog(error).ShowDialog();
                return DialogResult.None;
            }

            DialogResult result = Write(new aaData(value), value.ToString(CultureInfo.CurrentCulture));
            if (result == DialogResult.OK)
                Value = value;
            return result;
        }
    }
}
