namespace ScreenDataContracts.SvgGenerator.Library
{    
    /// <summary>
    /// Data structure of the PatternRect
    /// </summary>
    class PatternRect
    {
        /// <summary>
        /// Gets or sets rect width property.
        /// </summary>
        public string RectWidth { get; set; }

        /// <summary>
        /// Gets or sets rect height property.
        /// </summary>
        public string RectHeight { get; set; }

        /// <summary>
        /// Gets or sets rect stroke width property.
        /// </summary>
        public string RectStrokeWidth { get; set; }

        /// <summary>
        /// Gets or sets rect fill property.
        /// </summary>
        public string RectFill { get; set; }

        /// <summary>
        /// Initializes a new instance of the PatternRect class
        /// </summary>
        /// <param name="width">The width of the pattern rect</param>
        /// <param name="height">The height of the pattern rect</param>
        /// <param name="strokeWidth">The stroke width of the pattern path</param>
        /// <param name="fill">The fill of the pattern rect</param>
        public PatternRect(string width, string height, string strokeWidth, string fill)
        {
            // Dimensions stay strings so they can go straight into SVG attributes without
            // culture-dependent number formatting.
            this.RectWidth = width;
            this.RectHeight = height;
            this.RectStrokeWidth = strokeWidth;
            this.RectFill = fill;
        }
    }
}
