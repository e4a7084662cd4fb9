namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Windows.Forms;
    using ElleLix.Visualization.GraphicLibraryPublic;

    /// <summary>
    /// What a user input dialog needs to show a value and write a new one: the current value of
    /// the reference, the element and container to write through and the data source ID to write
    /// to, the message and whether a keypad is used.
    /// </summary>
    public class aaUserInputLink
    {
        protected const string TypeConversionFailedMsg = "{0}: the current value could not be converted.";

        protected aaGraphicContainer m_graphicContainer;
        protected aaGraphicElement m_graphicElement;
        protected aaData m_expressionValue;
        protected int m_referenceUserDefinedOrdinal;
        protected bool m_typeConversionFailed;

        public string UserMessage { get; set; } = string.Empty;

        public bool UseKeypad { get; set; }

        /// <summary>
        /// The key that opened the dialog, typed as its first character; 0 for a click.
        /// </summary>
        public int KeyPressed { get; set; }

        public bool TypeConversionFailed
        {
            get { return m_typeConversionFailed; }
        }

        public virtual void Initialize(aaGraphicContainer graphicContainer, aaData dataValue, Int32 referenceUserDefinedOrdinal, aaGraphicElement ge)
        {
            m_graphicContainer = graphicContainer;
            m_graphicElement = ge;
            m_expressionValue = dataValue;
            m_referenceUserDefinedOrdinal = referenceUserDefinedOrdinal;
            m_typeConversionFailed = false;
        }

        /// <summary>
        /// Writes the value through the element, or through the container when the element has
        /// nothing to write to.
        /// </summary>
        protected DialogResult Write(aaData data, string pendingText)
        {
            aaQuality quality = new aaQuality(OpcQualityMask.StatusGood);
            DateTime timestamp = DateTime.MinValue;
            bool written = (m_graphicElement != null && m_graphicElement.WriteData(m_referenceUserDefinedOrdinal, data, ref quality, ref timestamp, m_graphicElement, 0, null))
                || (m_graphicContainer != null && m_graphicContainer.WriteData(m_referenceUserDefinedOrdinal, data, ref quality, ref timestamp, m_graphicElement, 0, null));
            if (!written)
                return DialogResult.None;
            if (m_graphicElement != null)
                m_graphicElement.m_writePendingValue = pendingText;
            return DialogResult.OK;
        }

        protected void ConversionFailed()
        {
            m_typeConversionFailed = true;
            ElleLix.Diagnostics.Logger.LogInfo(string.Format(TypeConversionFailedMsg, GetType().FullName));
        }
    }
}
