namespace ElleLix
{
    /// <summary>
    /// Product name, version and serial number class
    /// </summary>
    public class ProductDetails
    {
        /// <summary>
        /// Gets or sets product name
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// Gets or sets product version
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets product serial number
        /// </summary>
        public string SerialNo { get; set; }
    }
}
