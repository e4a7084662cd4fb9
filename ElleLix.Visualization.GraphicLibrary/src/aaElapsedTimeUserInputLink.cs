/*
 * Keeps a TimeSpan for a user-input link, loads it from the bound data in Initialize and writes
 * new values back in WriteData. Both methods pick the wire format from m_expressionValue.DataType,
 * defaulting to TimeSpan when there is no expression. TimeSpan and DateTime types travel as
 * TimeSpan text, and Double uses aaData's elapsed-time form. WriteData tries the graphic element
 * first and then the container, and only a successful write updates Value and the element's
 * pending value.
 */
using System;
using System.Windows.Forms;
using ElleLix.Diagnostics;                           
using ElleLix.Visualization.GraphicLibraryPublic;

namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// This class is used in conjunction with the Runtime to support 
    /// the user input animation trigger for an ElapsedTime type.
    /// </summary>
    public class aaElapsedTimeUserInputLink : aaUserInputLink
    {
        #region public properties

        /// <summary>
        /// Stays TimeSpan.Zero until Initialize parses a value or a write succeeds.
        /// </summary>
        protected TimeSpan m_timeSpanValue;

        public TimeSpan Value
        {
            get { return m_timeSpanValue; }
            set { m_timeSpanValue = value; }
        }

        /// <summary>
        /// Defaults to true, as does ShowMilliSeconds.
        /// </summary>
        protected Boolean m_showDays = true;

        public Boolean ShowDays
        {
            get { return m_showDays; }
            set { m_showDays = value; }
        }

        protected Boolean m_showMilliSeconds = true;

        public Boolean ShowMilliSeconds
        {
            get { return m_showMilliSeconds; }
            set { m_showMilliSeconds = value; }
        }
        #endregion
        #region public methods
        /// <summary>
        /// Initialize the link and load in the attribute names and references
        /// if applicable
        /// </summary>
        /// <param name="graphicContainer">The graphic container.</param>
        /// <param name="dataValue">The data value.</param>
        /// <param name="referenceUserDefinedOrdinal">The reference user defined ordinal.</param>
        /// <param name="ge">The graphic element.</param>
        public override void Initialize(aaGraphicContainer graphicContainer, aaData dataValue, Int32 referenceUserDefinedOrdinal, aaGraphicElement ge)
        {
            //Initialize the base class
            base.Initialize(graphicContainer, dataValue, referenceUserDefinedOrdinal, ge);
            // Any failure during conversion sets m_typeConversionFailed and logs it, leaving Value
            // unchanged.
            try
            {
                if (dataValue != null)
                {

                    // Used when no expression is bound, so plain data is treated as a TimeSpan.
                    aaDataType dataValueType = aaDataType.TimeSpan;
                    if (m_expressionValue != null)
                    {
                        dataValueType = m_expressionValue.DataType;
                    }

                    if (dataValueType == aaDataType.TimeSpan || dataValueType == aaDataType.DateTime)
                    {
                        // Even for the DateTime type the string is parsed as TimeSpan text;
                        // "01:30:00" gives 1.5 hours.
                        string data = dataValue.String;
                        Value = System.TimeSpan.Parse(data);
                    }
                    else if (dataValueType == aaDataType.Double)
                    {
                        // Other data types leave Value as it was.
                        Value = dataValue.ElapsedTime;
                    }
                }
            }
            catch
            {
                m_typeConversionFailed = true;
                Logger.LogInfo(String.Format(TypeConversionFailedMsg, this.GetType().FullName));
            }
        }

        /// <summary>
        /// Write the value back to the data-source.
        /// </summary>
        public DialogResult WriteData(TimeSpan newvalue, bool silentmode)
        {
                    
            // Stays None when both writes refuse the value, which keeps the popup open.
            DialogResult result = DialogResult.None;
            aaDataType dataValueType = aaDataType.TimeSpan;
            if (m_expressionValue != null)
            {
                dataValueType = m_expressionValue.DataType;
            }

            aaData data;
            if (dataValueType == aaDataType.Double)
            {
                // Double targets get aaData built from the TimeSpan itself. Other types get its
                // text, so 90 s becomes "00:01:30".
                data = new aaData(newvalue);
            }
            else
            {
                data = new aaData(newvalue.ToString());
            }

            // Quality and timestamp are passed by ref to both write calls.
            aaQuality quality = new aaQuality(OpcQualityMask.OpcQualitySubGood);
            DateTime timestamp = DateTime.MinValue;

            if (data != null)
            {

                // The container is tried only when the element's WriteData returns false.
                if (m_graphicElement.WriteData(m_referenceUserDefinedOrdinal, data, ref quality, ref timestamp, m_graphicElement, 0, null))
                {
                    // Stores the pending value as the same TimeSpan text.
                    m_graphicElement.m_writePendingValue = newvalue.ToString();
                    // update the stored value
                    Value = newvalue;
                    result = System.Windows.Forms.DialogResult.OK;
                }
                else if (m_graphicContainer.WriteData(m_referenceUserDefinedOrdinal, data, ref quality, ref timestamp, m_graphicElement, 0, null))
                {
                    m_graphicElement.m_writePendingValue = newvalue.ToString();
                    // update the stored value
                    Value = newvalue;
                    result = System.Windows.Forms.DialogResult.OK;
                }
                // The aaData is disposed after the write attempt whether it succeeded or not.
                data.Dispose();
                data = null;
            }
            // OK means one of the two writes accepted the value and Value now holds it.
            return result;
        }
        #endregion
    }

}
