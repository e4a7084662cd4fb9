/*
 * Holds alarm configuration as raw strings, filled by the parser from one alarm file. Global
 * settings, triggers and messages come from the XML form; per-tag analog and digital rows come
 * from the CSV form. The constructors create every list up front, so the parser can add without
 * null checks, and a file with no matching entries leaves empty lists rather than null.
 */
using System.Collections.Generic;

namespace FTConverter
{
    public class AlarmFT
    {
        //pasrsed from the XML
        public string historySize;
        public string displayName;
        public string holdTime;
        public string maxUpdateRate;
        public string embeddedServerUpdateRate;
        public string silenceTag;
        public string remoteSilenceExp;
        public string remoteAckAllExp;
        public string statusResetTag;
        public string remoteStatusReseteExp;
        public string closeDisplayTag;
        public string RemoteCloseDisplayExp;
        /// <summary>
        /// Filled in document order from trigger elements of an XML alarm file; a CSV alarm file
        /// leaves this list and Messages empty.
        /// </summary>
        public List<Trigger> Triggers;
        public List<Message> Messages;

        //parsed from the CSV
        public List<AnalogAlarms> analogAlarms;
        /// <summary>
        /// Only the CSV branch fills analogAlarms and digitalAlarms, so both stay empty for an XML
        /// alarm file.
        /// </summary>
        public List<DigitalAlarms> digitalAlarms;

        public AlarmFT()
        {
            Triggers = new List<Trigger>();
            Messages = new List<Message>();
            analogAlarms = new List<AnalogAlarms>();
            digitalAlarms = new List<DigitalAlarms>();
        }
    }

    public class AnalogAlarms
    {
        public string analogOrDigital;
        public string tagName;
        public string outOfAlmFileMsg;
        public string ackFileMsg;
        public string ackPrinterMessage;
        public string ackMessageSource;
        public string outOfAlarmLabel;
        public string ackTagName;
        public string ackAutoReset;
        public string handShakeTagName;
        public string handShakeAutoReset;
        public string deadBandValue;
        public string deadBandType;
        public string alarmIdentification;
        public string outOfAlmPrinterMsg;
        public string outOfAlmMessageSource;
        /// <summary>
        /// Eight slots, filled from eight consecutive groups of eight CSV columns starting at
        /// column 16.
        /// </summary>
        public Threshold[] thresholds;

        public AnalogAlarms()
        {
            thresholds = new Threshold[8];
        }
    }

    /// <summary>
    /// One CSV row whose first column is not A; the parser never copies column 0 here, so
    /// analogOrDigital stays null.
    /// </summary>
    public class DigitalAlarms
    {
        public string analogOrDigital;
        public string tagName;
        public string outOfAlmFileMsg;
        public string ackFileMsg;
        public string ackPrinterMessage;
        public string ackMessageSource;
        public string outOfAlarmLabel;
        public string ackTagName;
        public string ackAutoReset;
        public string handShakeTagName;
        public string handShakeAutoReset;
        public string type;
        public string label;
        public string severity;
        public string messageSource;
        public string fileMsg;
        public string printerMsg;
        public string outOfAlmMsgSource;
        public string alarmIdentify;
        public string outOfAlmPrinterMsg;
    }
}
