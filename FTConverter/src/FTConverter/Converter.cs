using FTConverter.ObjectsScreen;

namespace FTConverter
{
    /// <summary>
    /// Runs the whole conversion: Parse loads the source files into facTalk, and Generate then
    /// writes the target XML from those objects.
    /// </summary>
    class Converter
    {
        public FactoryTalkParser facTalk;

        public Converter()
        {
            // The same parser instance is shared by Parse and Generate, so Generate only sees what
            // an earlier Parse call loaded.
            facTalk = new FactoryTalkParser();
        }

        /// <summary>
        /// Parse all the different type of XMLs to create the object visualization.
        /// </summary>
        public void Parse()
        { 
            //Parse TagFT file
            if (FtGlobal.pathTagXML != string.Empty && FtGlobal.pathTagXML != null)
                facTalk.ParseTagFile(FtGlobal.pathTagXML);

            //Parse ScreenFT file
            if (FtGlobal.pathScreenXML.Count > 0)
                facTalk.ParseScreenFile(FtGlobal.pathScreenXML);

            //Parse AlarmFT file
            if (FtGlobal.pathAlarmXML != string.Empty && FtGlobal.pathAlarmXML != null)
                facTalk.ParseAlarmFile(FtGlobal.pathAlarmXML);

            //Parse DriverFT file
            if (System.IO.File.Exists(FtGlobal.pathOutXMLs + "Drivers\\DevicesConf.txt"))
                facTalk.ParseDriverFile();
        }

        /// <summary>
        /// Generate XML with the objects parsed.
        /// </summary>
        public void Generate()
        {
            //Create object responsible for generating the XML
            ZalvelioXMLGenerator iwXMLgen = new ZalvelioXMLGenerator(this.facTalk.factTalkApp);

            //Check if there is screens to be parsed
            if (FtGlobal.pathScreenXML.Count > 0)
                iwXMLgen.ScreenGeneratorXML(this.facTalk);

            //Check if there is the AlarmFT
            if (FtGlobal.pathAlarmXML != string.Empty)
                iwXMLgen.AlarmGeneratorXML(this.facTalk);

            //Check if there is the Driver file
            if (System.IO.File.Exists(FtGlobal.pathOutXMLs + "Drivers\\DevicesConf.txt"))
                iwXMLgen.DriverGeneratorXML(this.facTalk);

            // Tag generation runs last and always, even when there are no screens, no alarm file
            // and no driver file.
            iwXMLgen.TagGeneratorXML(this.facTalk, false);
        }
    }
}
