namespace ElleLix
{
    /// <summary>
    /// Licensing Response
    /// </summary>
    public class LicensingResponse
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
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets license type
        /// </summary>
        public LicenseType LicenseType { get; set; }
    }
}
