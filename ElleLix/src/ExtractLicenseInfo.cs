namespace ElleLix
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Class containing methods for extracting Server Device Licenses information.
    /// </summary>
    public sealed class ExtractLicenseInfo
    {
        /// <summary>
        /// The licence directory is read from the 32-bit registry view, so on a 64-bit OS the value
        /// is looked up under the redirected WOW64 location.
        /// </summary>
        private const string KEY_PATH = @"SOFTWARE\Galleto\License";
        private Component components;
        private string _licensefile = "ElleLix.Lic";

        /// <summary>
        /// Class Constructor
        /// </summary>
        public ExtractLicenseInfo()
        {
            components = new Component();
        }

        /// <summary>
        /// Gets the Licence File
        /// </summary>
        /// <returns>Licensefile along with its path</returns>
        public string GetLicenseFile()
        {
            // Throws if the key or the FlexLicFileDir value is absent, because ToString is called
            // on the result with no null check.
            return Path.Combine(RegistryHelper.Get32BitRegistryValue(KEY_PATH, "FlexLicFileDir").ToString(), _licensefile);
        }

        /// <summary>
        /// Gets License Type of the License
        /// </summary>
        /// <param name="product">name of the product</param>
        /// <param name="version">product version</param>
        /// <returns>License Type</returns>
        public LicenseType GetLicenseType(string product, string version)
        {
            // Any failure during lookup, including a version string that does not parse, is
            // reported as Expiry rather than thrown.
            try
            {
                return this.components.GetLicenseType(product, version);
            }
            catch (Exception)
            {
                // Expiry is the fallback answer, so a caller cannot tell a missing licence apart
                // from a lookup error.
                return LicenseType.Expiry;
            }
        }

        /// <summary>
        /// Gets Serial number of the license
        /// </summary>
        /// <param name="product">name of the product</param>
        /// <param name="version">version of the product</param>
        /// <returns>Serial number</returns>
        public string GetSerialNo(string product, string version)
        {
            try
            {
                return this.components.GetSerialNo(product, version);
            }
            catch(Exception)
            {
                // An empty string means no perpetual licence was found, or the lookup failed.
                return string.Empty;
            }
        }

        /// <summary>
        /// Process the License file and store as a in-memory object structure
        /// </summary>
        public void ProcessLicenseFile()
        {
            string licenseFile = GetLicenseFile();
            // A missing licence file leaves the component map empty, so every later query returns
            // Expiry and an empty serial number.
            if (!File.Exists(licenseFile))
            {
                return;
            }

            ProcessLicenseFileInternal(licenseFile);
        }

        /// <summary>
        /// Process The license File based on the passed file
        /// </summary>
        /// <param name="licenseFile">license file</param>
        [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "System.String.EndsWith(System.String)")]
        public void ProcessLicenseFileInternal(string licenseFile)
        {
            using (StreamReader sr = new StreamReader(licenseFile, Encoding.Default))
            {
                // Splitting on '\r' alone leaves a leading '\n' on each later line; the Trim below
                // removes it.
                string[] lines = sr.ReadToEnd().Split('\r');

                // Append to this variable if more data is available on the next line
                string nextLineStr = string.Empty; 
                foreach (string licenseLine in lines)
                {
                    string strLine = licenseLine.Trim();

                    if (string.IsNullOrEmpty(strLine))
                    {
                        // empty line
                        continue;
                    }

                    if (strLine == "13")
                    {
                        // 13 is the line terminator added by FLexNET
                        continue;
                    }

                    bool appendNextLine = false;
                    // A trailing backslash marks a continuation line. Repeated backslashes are all
                    // stripped, and the text is joined to the next line with no separator.
                    while (strLine.EndsWith("\\"))
                    {
                        strLine = strLine.Remove(strLine.Length - 1);
                        appendNextLine = true;
                    }

                    // A line made only of backslashes contributes nothing and does not start a
                    // continuation.
                    if (string.IsNullOrEmpty(strLine))
                    {
                        // after removing any \ only a empty string
                        continue;
                    }

                    if (appendNextLine == true)
                    {
                        // line ends with a \ so just add the string without checking
                        nextLineStr += strLine;
                    }
                    else
                    {
                        // A pending continuation is completed by the first line that does not end
                        // in a backslash. For example, "A \" followed by "B" gives "AB".
                        if (string.IsNullOrEmpty(nextLineStr) == false)
                        {
                            nextLineStr += strLine;
                            strLine = nextLineStr;
                            nextLineStr = string.Empty;
                        }

                        if (string.IsNullOrEmpty(strLine) == false)
                        {
                            // Lines recognised as '#' serial-number comment lines are skipped;
                            // every other line is handed to the parser.
                            if (false == LicenseHelper.IsComponentLine(strLine))
                            {
                                LicenseHelper.GetComponentDetails(strLine, this.components);
                            }
                        }
                    }
                }
            }
        }
    }
}
