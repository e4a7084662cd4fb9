namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The captions of the time and elapsed time input dialogs, in the running language.
    /// </summary>
    public class aaLocalizedTimeInputStrings
    {
        public string Elapsed_Time { get; set; } = "Elapsed Time";

        public string Days { get; set; } = "Days";

        public string Hour { get; set; } = "Hours";

        public string Minute { get; set; } = "Minutes";

        public string Seconds { get; set; } = "Seconds";

        public string MilliSec { get; set; } = "Milliseconds";

        public string OK { get; set; } = "OK";

        public string Cancel { get; set; } = "Cancel";
    }
}
