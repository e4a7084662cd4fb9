namespace ElleLix
{
    using System;

    /// <summary>
    /// Feature class for extracting license features.
    /// </summary>
    internal class Feature
    {
        /// <summary>
        /// Feature name
        /// </summary>
        public string FeatureName;

        /// <summary>
        /// vendor name
        /// </summary>
        public string Vendor;

        /// <summary>
        /// product version
        /// </summary>
        public string Version;

        /// <summary>
        /// expiration date of the feature
        /// </summary>
        private DateTime expirationDate;

        /// <summary>
        /// vendor string
        /// </summary>
        public string VendorString;

        /// <summary>
        /// host id
        /// </summary>
        public string HostId;

        /// <summary>
        /// issuer string
        /// </summary>
        public string Issuer;

        /// <summary>
        /// notice issued by
        /// </summary>
        public string Notice;

        /// <summary>
        /// serial number
        /// </summary>
        public string SerialNumber;

        /// <summary>
        /// license the feature
        /// </summary>
        private LicenseType licenseType;

        /// <summary>
        /// Gets or sets expiration date
        /// </summary>
        public DateTime ExpirationDate
        {
            get
            {
                return this.expirationDate;
            }

            set
            {
                // Only the exact date 1 January 2000 marks a perpetual licence; any other date is
                // treated as expiring.
                if (value == new DateTime(2000, 1, 1))
                {
                    this.licenseType = ElleLix.LicenseType.Perpetual;
                }
                else
                {
                    this.licenseType = ElleLix.LicenseType.Expiry;
                }

                this.expirationDate = value;
            }
        }

        /// <summary>
        /// Gets license type
        /// </summary>
        internal LicenseType LicenseType
        {
            get
            {
                return this.licenseType;
            }
        }

        /// <summary>
        /// Gets version of the feature based on the feature name
        /// </summary>
        /// <param name="strFeatureName">feature name</param>
        /// <param name="strDefaultVersion">default version</param>
        /// <returns>feature version</returns>
        public static string GetVersion(string strFeatureName, string strDefaultVersion)
        {
            // These feature names are given fixed versions no matter what default is passed in.
            if (strFeatureName == "IDE_Runtime")
            {
                return "3.5";
            }
            if (strFeatureName == "Dev_Session_Count")
            {
                return "3.5";
            }
            if (strFeatureName == "Dev_IO_Count")
            {
                return "3.5";
            }

            if (strFeatureName == "InTouch")
                return "10.5";
            if (strFeatureName == "SPCPro")
                return "10.5";

            return strDefaultVersion;
        }
    }
}
