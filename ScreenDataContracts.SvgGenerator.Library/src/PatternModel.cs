namespace ScreenDataContracts.SvgGenerator.Library
{   
    /// <summary>
    /// Data structure of the PatternModel
    /// </summary>
    class PatternModel
    {
        /// <summary>
        /// Gets or sets the path infomation of the PatternModel
        /// </summary>
        public PatternPath[] PathInfo { set; get; }

        /// <summary>
        /// Gets or sets the rect infomation of the PatternModel
        /// </summary>
        public PatternRect RectInfo { set; get; }

        /// <summary>
        /// Gets or sets the Pattern infomation of the PatternModel
        /// </summary>
        public Pattern PatternInfo { set; get; }
    }
}
