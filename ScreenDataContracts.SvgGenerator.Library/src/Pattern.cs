namespace ScreenDataContracts.SvgGenerator.Library
{    
    /// <summary>
    /// Data structure of the Pattern
    /// </summary>
    class Pattern
    {
        /// <summary>
        /// Gets or sets the Pattern width
        /// </summary>
        public string PatternWidth { get; set; }

        /// <summary>
        /// Gets or sets the Pattern height
        /// </summary>
        public string PatternHeight { get; set; }

        /// <summary>
        /// Gets or sets the Pattern RotateAngle
        /// </summary>
        public string RotateAngle { get; set; }

        /// <summary>
        /// Initializes a new instance of the Pattern class
        /// </summary>
        /// <param name="width">The pattern width</param>
        /// <param name="height">The pattern Height</param>
        /// <param name="angle">The pattern RotateAngle</param>
        public Pattern(string width, string height, string angle)
        {
            // Values are stored as strings and written out unparsed, so units and formatting are
            // the caller's responsibility.
            this.PatternWidth = width;
            this.PatternHeight = height;
            this.RotateAngle = angle;
        }
    }
}
