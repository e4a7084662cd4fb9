/*
 * Collects parsed license features and answers per-product questions about them. AddFeature stores
 * each feature under a "name_version" key. It also appends the version, parsed as a decimal, to a
 * sorted list kept per feature name. GetLicenseType and GetSerialNo use that list to find versions
 * at or above the requested one, rebuild the key and fetch the stored feature. Both scan in
 * ascending version order and stop at the first Perpetual feature. StringToDouble is a standalone
 * conversion that touches no instance state.
 */
namespace ElleLix
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// The component class
    /// </summary>
    internal class Component
    {
        /// <summary>
        /// dictionary of features
        /// </summary>
        private SortedDictionary<string, Feature> m_dictFeatures;

        /// <summary>
        /// dictionary of versions for each features
        /// </summary>
        private SortedDictionary<string, List<decimal>> m_dictVersions;

        /// <summary>
        /// Creates a <see cref="Component"/> instance.
        /// </summary>
        public Component()
        {
            // Keyed by feature name and raw version text joined with an underscore, e.g.
            // "Abc_10.5". The lookups rebuild this key from a decimal, so the two spellings must
            // agree.
            m_dictFeatures = new SortedDictionary<string, Feature>();
            // Per feature name, every version added so far, kept ascending by AddFeature.
            m_dictVersions = new SortedDictionary<string, List<decimal>>();
        }

        /// <summary>
        /// Adds a feature and records its version
        /// </summary>
        /// <param name="feature">The feature to add</param>
        [SuppressMessage("Microsoft.Globalization","CA1305:SpecifyIFormatProvider", MessageId="System.Decimal.Parse(System.String)")]
        [SuppressMessage("Microsoft.Globalization","CA1305:SpecifyIFormatProvider", MessageId="System.String.Format(System.String,System.Object,System.Object)")]
        public void AddFeature(Feature feature)
        {
            // The key uses the version text as written, so "10.5" and "10.50" produce two separate
            // keys.
            string strFeatureName = string.Format(CultureInfo.InvariantCulture, feature.FeatureName + "_" + feature.Version);

            // For a duplicate name and version, the first feature stays in the map, but the
            // version list below still gets one more entry.
            if (!m_dictFeatures.ContainsKey(strFeatureName))
            {
                m_dictFeatures.Add(strFeatureName, feature);
            }

            if (m_dictVersions.ContainsKey(feature.FeatureName))
            {
                List<decimal> decimalVersions = m_dictVersions[feature.FeatureName];
                decimalVersions.Add(decimal.Parse(feature.Version));
                // Sorting after each insert keeps the list ascending, which lets the lookups try
                // the lowest qualifying version first.
                decimalVersions.Sort();

                m_dictVersions[feature.FeatureName] = decimalVersions;
            }
            else
            {
                List<decimal> decimalVersions = new List<decimal>();
                // A version that decimal.Parse rejects throws here, after the feature has already
                // been placed in m_dictFeatures.
                decimalVersions.Add(decimal.Parse(feature.Version));
                m_dictVersions.Add(feature.FeatureName, decimalVersions);
            }
        }

        /// <summary>
        /// Converts string to double
        /// </summary>
        /// <param name="toDouble">string to convert</param>
        /// <returns>converted double</returns>
        [SuppressMessage("Microsoft.Globalization","CA1305:SpecifyIFormatProvider", MessageId="System.Int32.Parse(System.String)")]
        public static double StringToDouble(string toDouble)
        {
            // Commas become dots, so "3,25" and "3.25" are read the same way.
            toDouble = toDouble.Replace(",", ".");
            int countDot = 0;
            foreach (char tempChar in toDouble)
            {
                if (tempChar == '.')
                {
                    countDot++;
                }
            }
            // Only the text before the first dot and between the first and second dot is used.
            // Input with no dot makes index 1 throw.
            string lefDot = toDouble.Split('.')[0];
            string rightDot = toDouble.Split('.')[1];
            int leftDotToInt = int.Parse(lefDot);
            int rightDotToInt = int.Parse(rightDot);
            // The fraction is scaled by its digit count, not its value. For "3.05", the right part
            // "05" parses to 5 with length 2, giving 3 + 5 × 10^-2 = 3.05.
            return leftDotToInt + (rightDotToInt * Math.Pow(10, -rightDot.Length));
        }      

        /// <summary>
        /// gets the license type for a product
        /// </summary>
        /// <param name="product">product name</param>
        /// <param name="version">product version</param>
        /// <returns>license type</returns>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "fVersiond")]
        [SuppressMessage("Microsoft.Globalization","CA1305:SpecifyIFormatProvider", MessageId="System.Double.Parse(System.String,System.Globalization.NumberStyles)")]
        [SuppressMessage("Microsoft.Globalization","CA1305:SpecifyIFormatProvider", MessageId="System.Single.Parse(System.String,System.Globalization.NumberStyles)")]
        [SuppressMessage("Microsoft.Globalization","CA1305:SpecifyIFormatProvider", MessageId="System.String.Format(System.String,System.Object,System.Object)")]
        public LicenseType GetLicenseType(string product, string version)
        {
            // An unknown product falls back to Expiry instead of throwing.
            if (!m_dictVersions.ContainsKey(product))
            {
                return LicenseType.Expiry;
            }

            // Parsed with en-US rules and thousands separators allowed, so "1,010.5" reads as
            // 1010.5 whatever the machine culture.
            decimal fVersion = decimal.Parse(version, NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, new CultureInfo("en-US"));

            // Stored versions [10.0, 10.5, 11.0] with a request of "10.2" leave [10.5, 11.0],
            // tried in that order.
            List<decimal> applicableVersions = m_dictVersions[product].Where(item => item >= fVersion).ToList();

            foreach (decimal one in applicableVersions)
            {
                string strFeatureName = string.Format(CultureInfo.InvariantCulture, string.Format("{0}_{1}", product, one));

                // Returns at the first Perpetual candidate. If every candidate is Expiry, control
                // reaches the Expiry return below.
                if (m_dictFeatures[strFeatureName].LicenseType == LicenseType.Perpetual)
                {
                    return m_dictFeatures[strFeatureName].LicenseType;
                }
            }

            return LicenseType.Expiry;
        }

        /// <summary>
        /// Gets Serial number for a product
        /// </summary>
        /// <param name="product">product name</param>
        /// <param name="version">product version</param>
        /// <returns>serial number</returns>
        [SuppressMessage("Microsoft.Globalization","CA1305:SpecifyIFormatProvider", MessageId="System.Decimal.Parse(System.String)")]
        [SuppressMessage("Microsoft.Globalization","CA1305:SpecifyIFormatProvider", MessageId="System.String.Format(System.String,System.Object,System.Object)")]
        public string GetSerialNo(string product, string version)
        {
            if (!m_dictVersions.ContainsKey(product))
            {
                return string.Empty;
            }

            // Unlike GetLicenseType, this parses with the current culture and the default number
            // styles.
            decimal fVersion = decimal.Parse(version);

            List<decimal> applicableVersions = m_dictVersions[product].Where(item => item >= fVersion).ToList();
            foreach (decimal one in applicableVersions)
            {
                string strFeatureName = string.Format(CultureInfo.InvariantCulture, string.Format("{0}_{1}", product, one));

                if (m_dictFeatures[strFeatureName].LicenseType == LicenseType.Perpetual)
                {
                    // Returns the serial of the lowest version at or above the request whose
                    // feature is Perpetual. Expiry features never yield a serial here.
                    return m_dictFeatures[strFeatureName].SerialNumber;
                }
            }
            return string.Empty;
        }
    }
}
