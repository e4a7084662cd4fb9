/*
 * Groups one threshold's settings, all stored as strings: type, threshold value, label, message
 * source, file and printer messages, and discrete-alarm direction and severity.
 */
namespace FTConverter
{
    public struct Threshold
    {
        public string type;
        public string threshold;
        public string label;
        public string messageSource;

        //Email/File Message
        public string fileMsg;

        //Printer Message
        public string printerMsg;

        //Discrete Alarm Properties
        public string direction;
        public string severity;
    }
}
