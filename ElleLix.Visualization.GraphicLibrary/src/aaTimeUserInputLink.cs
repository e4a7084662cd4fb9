namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;

    /// <summary>
    /// The link of a time user input: a date, or a date and time with or without seconds.
    /// </summary>
    public class aaTimeUserInputLink : aaUserInputLink
    {
        public DateTime Value { get; set; }

        public eDateTimeDisplayType DateTimeDisplayType { get; set; } = eDateTimeDisplayType.DateAndTime;

        public bool ShowSeconds { get; set; }

        /// <summary>
        /// True to offer the current time instead of the current value.
        /// </summary>
        public bool CurrentTimeAsDefault { get; set; }

        public override void Initialize(aaGraphicContainer graphicContainer, aaData dataValue, int referenceUserDefinedOrdinal, aaGraphicElement ge)
        {
            base.Initialize(graphicContainer, dataValue, referenceUserDefinedOrdinal, ge);
            try
            {
                Value = dataValue == null ? DateTime.Now : dataValue.Time;
            }
            catch (Exception)
            {
                Value = DateTime.Now;
                ConversionFailed();
            }
        }

        public DialogResult WriteData(DateTime value)
        {
            DialogResult result = Write(new aaData(value), value.ToString(CultureInfo.CurrentCulture));
            if (result == DialogResult.OK)
                Value = value;
            return result;
        }
    }
}
