namespace ScreenDataContracts.SvgGenerator.Library
{    
    /// <summary>
    /// Data structure of the PatternPath
    /// </summary>
    class PatternPath
    {
        /// <summary>
        /// Gets or sets patternPath d property.
        /// </summary>
        public string PathD { get; set; }

        /// <summary>
        /// Gets or sets patternPath fill property.
        /// </summary>
        public string PathFill { get; set; }

        /// <summary>
        /// Gets or sets patternPath stroke color property.
        /// </summary>
        public string PathStrokeColor { get; set; }

        /// <summary>
        /// Gets or sets patternPath stroke width property.
        /// </summary>
        public string PathStrokeWidth { get; set; }

        /// <summary>
        /// Initializes a new instance of the PatternPath class
        /// </summary>
        /// <param name="d">The d property of the pattern path</param>
        /// <param name="fill">The fill property of the pattern path</param>
        /// <param name="strokeColor">The stroke of the pattern path</param>
        /// <param name="strokeWidth">The stroke width of the pattern path</param>
        public PatternPath(string d, string fill, string strokeColor, string strokeWidth)
        {
            // d holds SVG path data as given; no validation happens here.
            this.PathD = d;
            this.PathFill = fill;
            this.PathStrokeColor = strokeColor;
            this.PathStrokeWidth = strokeWidth;
        }
    }
}
