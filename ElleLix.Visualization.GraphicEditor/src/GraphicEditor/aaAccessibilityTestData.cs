namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// What an automated test of the editor hands its dialogs in place of the user's answer (the
    /// file an open-file dialog would return); a dialog takes it once.
    /// </summary>
    public sealed class aaAccessibilityTestData
    {
        private static readonly aaAccessibilityTestData s_instance = new aaAccessibilityTestData();

        private aaAccessibilityTestData()
        {
        }

        public static aaAccessibilityTestData Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// True while a test drives the editor.
        /// </summary>
        public bool TestsRunning { get; set; }

        /// <summary>
        /// The answer for the next dialog, or null.
        /// </summary>
        public object TestData { get; set; }
    }
}
