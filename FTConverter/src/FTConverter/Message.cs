/*
 * Holds one message record as ten public string fields with no logic; every field stays null until
 * assigned.
 */
namespace FTConverter
{
    public class Message 
    {
        public string id;
        public string triggerValue;
        public string trigger;
        public string backColor;
        public string foreColor;
        public string audio;
        public string display;
        public string print;
        public string messageToTag;
        public string text;
    }
}
