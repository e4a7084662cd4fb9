/*
 * Turns license-file lines into Feature objects stored in a Component. IsComponentLine flags
 * comment lines shaped like "#...|...Serial Number...", which the reader in ExtractLicenseInfo
 * skips; every other joined line goes to GetComponentDetails. That method keeps only FEATURE or
 * INCREMENT lines and drops a fixed set of feature names. It reads fields first by position, then
 * by keyword markers, and adds the result through Component.AddFeature. Any failure is traced and
 * that line is dropped, so the remaining lines still get processed.
 */
namespace ElleLix
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Helper functions for licensing
    /// </summary>
    internal class LicenseHelper
    {
        /// <summary>
        /// Check whether the passed line is a license file or not
        /// </summary>
        /// <param name="strLine">sting line from license file</param>
        /// <returns>true/false</returns>
        public static bool IsComponentLine(string strLine)
        {

            // This guard protects strLine[0] below, which would throw on an empty string.
            if (string.IsNullOrEmpty(strLine))
            {
                return false;
            }

            // All three tests must hold: '#' as the first character, a '|' anywhere, and the text
            // "Serial Number" anywhere.
            bool bResult = (strLine[0] == '#');

            if (bResult == true)
            {
                bResult = strLine.Contains("|");
            }

            if (bResult == true)
            {
                bResult = strLine.Contains("Serial Number");
            }

            return bResult;
        }

        /// <summary>
        /// Gets component details
        /// </summary>
        /// <param name="strLine">input string line from license file</param>
        /// <param name="rComponent">Component object</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Globalization","CA1305:SpecifyIFormatProvider", MessageId="System.DateTime.Parse(System.String)")]
        public static void GetComponentDetails(string strLine, Component rComponent)
        {
            try
            {
                const string FEATURE = "FEATURE";
                const string INCREMENT = "INCREMENT";
                const string VENDOR_STRING = "VENDOR_STRING=";
                const string ISSUER = "ISSUER=";
                const string SERIALNO = "SN=";
                const string NOTICE = "NOTICE=";
                const string SIGN = "SIGN=";

                // Empty entries are kept, so two adjacent separators shift every later positional
                // field by one.
                string[] words = strLine.Split(new Char[] { ' ', '\t' });
                string fLine = words[0];

                // Only lines whose first token is FEATURE or INCREMENT continue; anything else is
                // ignored without a trace.
                if (fLine != FEATURE)
                    if (fLine != INCREMENT)
                        return;

                string fFeature = words[1];

                if (fFeature == "Disable_Consignment_Dialog")
                {
                    return;
                }

                if (fFeature == "InSQL_ActiveTagBrowser")
                {
                    return;
                }

                if (fFeature == "IOServer")
                {
                    return;
                }

                if (fFeature == "InTouch_TagAccess")
                {
                    return;
                }

                if (fFeature == "InSQL_ActiveTagBrowser_")
                {
                    return;
                }

                if (fFeature == "KXA_")
                {
                    return;
                }

                if (fFeature == "KXA")
                {
                    return;
                }

                if (fFeature == "FS_WEB_SRVR_INTOUCH")
                {
                    return;
                }

                if (fFeature == "FS_WEB_SRVR_INSQL")
                {
                    return;
                }

                if (fFeature == "ICRuntime")
                {
                    return;
                }
                if (fFeature == "InControl")
                {
                    return;
                }
                if (fFeature == "InControlFactoryObject")
                {
                    return;
                }
                if (fFeature == "Common_Components")
                {
                    return;
                }
                if (fFeature == "ActiveFactory_Device")
                {
                    return;
                }
                if (fFeature == "ActiveFactory_RWS")
                {
                    return;
                }
                if (fFeature == "SVoyager_Portal")
                {
                    return;
                }

                if (fFeature == "SVoyager_Provider_Connections")
                {
                    return;
                }

                if (fFeature == "SVoyager_Named")
                {
                    return;
                }
                if (fFeature == "SVoyager_Device")
                {
                    return;
                }
                // This is a substring match, so any name containing "Fact_" anywhere is skipped,
                // not only names that start with it.
                if (fFeature.Contains("Fact_"))
                {
                    return;
                }

                string fVendord = words[2];

                string fVersiond = words[3];

                string fExpirationDate = words[4];

                string VendorString = string.Empty;
                // words[5] is never read. words[6] becomes the vendor string only when it carries
                // the VENDOR_STRING= prefix; otherwise the vendor string stays empty.
                string Versiond = words[6];
                if (Versiond.StartsWith(VENDOR_STRING))
                {
                    VendorString = Versiond.Substring(VENDOR_STRING.Length, Versiond.Length - VENDOR_STRING.Length);
                }

                string fHost = words[7];

                // From index 8 on, fields vary in width. Tokens are gathered up to the NOTICE=
                // token, then up to SN=, then up to TS_OK or SIGN=. A missing marker runs past the
                // array end, throws and lands in the catch.
                int loop = 8;
                string Issuer = string.Empty;

                while (words[loop].StartsWith(NOTICE) != true)
                {
                    Issuer += " " + words[loop];
                    loop++;
                }
                Issuer = Issuer.Trim();
                // Strips seven characters on the assumption that the first gathered token began
                // with ISSUER=. For example, "ISSUER=Abc" and "Co" join to "ISSUER=Abc Co", which
                // becomes "Abc Co". With no tokens before NOTICE=, the string is empty and
                // Substring throws.
                Issuer = Issuer.Substring(ISSUER.Length, Issuer.Length - ISSUER.Length);

                string Notice = string.Empty;

                while (words[loop].StartsWith(SERIALNO) != true)
                {
                    Notice += " " + words[loop];
                    loop++;
                }
                Notice = Notice.Trim();
                // NOTICE= is stripped the same way. Multi-token notices are rejoined with single
                // spaces.
                Notice = Notice.Substring(NOTICE.Length, Notice.Length - NOTICE.Length);

                string SerialNumber = string.Empty;

                while (words[loop].StartsWith("TS_OK") != true
                        && words[loop].StartsWith(SIGN) != true)
                {
                    SerialNumber += " " + words[loop];
                    loop++;
                }
                SerialNumber = SerialNumber.Trim();
                // The serial may span several tokens; "SN=12" followed by "34" yields "12 34".
                SerialNumber = SerialNumber.Substring(SERIALNO.Length, SerialNumber.Length - SERIALNO.Length);

                Feature ifeature = new Feature();
                ifeature.FeatureName = fFeature;
                ifeature.Vendor = fVendord;
                ifeature.Version = fVersiond;
                // Parsed with the current culture. The Feature setter marks the feature Perpetual
                // only for the one fixed value it compares against; any other value gives Expiry.
                ifeature.ExpirationDate = DateTime.Parse(fExpirationDate);
                ifeature.VendorString = VendorString;
                ifeature.HostId = fHost;
                ifeature.Issuer = Issuer;
                ifeature.Notice = Notice;
                ifeature.SerialNumber = SerialNumber;
                rComponent.AddFeature(ifeature);
            }
            catch (Exception ex)
            {
                // Catching here keeps the caller's line loop running, and the feature from this
                // line is simply not added.
                Trace.WriteLine(ex);
            }
        }
    }
}
