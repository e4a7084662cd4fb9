using System.Collections.Generic;

namespace FTConverter
{
    /// <summary>
    /// Container for everything parsed from one source project, and the input handed to the XML
    /// generator.
    /// </summary>
    public class FactoryTalkAplication
    {
        //This dictionary contains the tagFT of the application. The tag name is the key
        public Dictionary<string, TagFT> tagDictionaryFT;
        //Alarm FT
        public AlarmFT alarmFT;
        //List of screens
        public List<ScreenFT> screenListFT;
        //Device list (driver) - Devices are added to the topic
        public List<DriverFT> devicesListFT;

        /// <summary>
        /// Constructor of the class FactoryTalk
        /// </summary>
        public FactoryTalkAplication()
        {
            // Keyed by the tag name after cleanup and any duplicate suffix, so the keys are
            // unique. The original name may differ and is then recorded in the tag's description.
            this.tagDictionaryFT = new Dictionary<string, TagFT>();
            // Starts as an empty alarm configuration and is replaced as a whole when the alarm
            // file is parsed.
            this.alarmFT = new AlarmFT();
            this.screenListFT = new List<ScreenFT>();
            this.devicesListFT = new List<DriverFT>();
        }
    }
}
