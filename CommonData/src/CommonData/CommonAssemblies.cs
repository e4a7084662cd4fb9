using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Schema;
using System.Reflection;
using Microsoft.Win32;

namespace CommonData
{
    public sealed class CommonAssemblies
    {
        #region Private Members.
        /// <summary>
        /// Static member of type "CommonAssemblies". Single copy.
        /// </summary>
        private static readonly CommonAssemblies instance;

        /// <summary>
        /// Armed with custom path (to be loaded from specified path).
        /// </summary>
        public string customPath;

        /// <summary>
        /// Linear list of all the assemblies resides in the common assembly.
        /// </summary>
        public List<string> AssembliesList;

        /// <summary>
        /// Variable which tells if there's an error during loading of the common assembly.
        /// </summary>
        public bool HasErrors;

        /// <summary>
        /// Variable that holds the list of errors (write to log).
        /// </summary>
        private ArrayList m_errorList = new ArrayList();

        /// <summary>
        /// Private behaviour ensures only one instance of CommonAssemblies exists.
        /// Reads (obtains path and loads) common assembly.
        /// </summary>
        private CommonAssemblies()
        {
            HasErrors = ReadCommonAsemblies();
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Static member initialisation.
        /// </summary>
        static CommonAssemblies()
        {
            // Built once per domain, on first use of the type. Read errors end up in HasErrors and
            // ErrorList.
            instance = new CommonAssemblies();
        }

        /// <summary>
        /// Public instance of CommonAssemblies. To be used from the assemblies which are dependant on CommonAssemblies.
        /// </summary>
        public static CommonAssemblies Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Public member which holds the error list information.
        /// </summary>
        public ArrayList ErrorList
        {
            get { return this.m_errorList; }
        }
        #endregion

        #region Member Methods
        /// <summary>
        /// Method to read common assembly. Finds the path from registry.
        /// </summary>
        private bool ReadCommonAsemblies()
        {
            bool bErrors = false;

            try
            {
                //Obtain path of the common folder from registry.
                customPath = EllelixSEditorsCommonPath();

                //Get API schema.
                string assembliesInfoPath = customPath + "\\CommonAssembliesInfo.xml";

                //Validate API file.
                if (Validate(assembliesInfoPath) > 0)
                {
                    bErrors = true;
                    // A validation failure returns before AssembliesList is built.
                    return bErrors;
                }

                XmlDocument xmlAssembliesInfo = new XmlDocument();
                // The first child is taken to be the XML declaration, so the root element is its
                // next sibling. Each child's text is one assembly name.
                xmlAssembliesInfo.Load(assembliesInfoPath);

                //Get the first child of the xml.
                XmlNode declarationNode = xmlAssembliesInfo.FirstChild;

                //Get its chlid and starting point for traversal.
                XmlNode assembliesNode = declarationNode.NextSibling;

                if (assembliesNode.HasChildNodes == true)
                {
                    // Without child nodes under the root, AssembliesList stays null.
                    AssembliesList = new List<string>();

                    //Loop through each of its child nodes.
                    for (int childIndex = 0; childIndex < assembliesNode.ChildNodes.Count; childIndex++)
                    {
                        AssembliesList.Add(assembliesNode.ChildNodes[childIndex].InnerText);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, including a bad registry value, only sets the error flag. The
                // static constructor therefore never throws from here.
                bErrors = true;
            }
            return bErrors;
        }

        /// <summary>
        /// Method to validate common assemblies information xml file to the common assemblies information xsd.
        /// </summary>
        /// <param name="strFileName">xml file coming here for schema validation.</param>
        public int Validate(string strFileName)
        {
            XmlReader objXmlReader = null;
            try
            {
                //Get XSD schema path.
                string strAssembliesSchemaFileName = EllelixSEditorsCommonPath() + "\\CommonAssemblies.xsd";

                if (File.Exists(strAssembliesSchemaFileName) == false)
                {
                    string strMessage = "AssembliesInfo schema file can't be found. " + strAssembliesSchemaFileName;
                    this.m_errorList.Add(strMessage);
                    // Callers treat any nonzero count as failure. The list is never cleared, so
                    // earlier errors also count.
                    return this.m_errorList.Count;
                }

                //Setting for validation.
                var objXmlReaderSettings = new XmlReaderSettings();
                objXmlReaderSettings.ValidationType = ValidationType.Schema;
                // Warnings land in the error list too, so they fail validation like errors.
                objXmlReaderSettings.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.ReportValidationWarnings;
                objXmlReaderSettings.ValidationEventHandler +=
                    new ValidationEventHandler(validator_ValidationEventHandler);

                objXmlReaderSettings.Schemas.Add(null, strAssembliesSchemaFileName);

                using (objXmlReader = XmlReader.Create(strFileName, objXmlReaderSettings))
                {
                    // Validation happens only as the reader walks the document. Each problem goes
                    // to the handler.
                    while (objXmlReader.Read())
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                string strMessage = ex.ToString();
                this.m_errorList.Add(strMessage);
            }

            return this.m_errorList.Count;
        }

        /// <summary>
        /// Handler notified by the XML validator on a validation error or warning.
        /// </summary>
        /// <param name="sender">calling object</param>
        /// <param name="e">validation event</param>
        public void validator_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            this.m_errorList.Add(e.Exception.Message);
        }

        /// <summary>
        /// Internal method to read registry and find the place where common assemblies would reside.
        /// </summary>
        private static string EllelixSEditorsCommonPath()
        {
            string RegistryValue = string.Empty;
            string strRegistryPath = @"SOFTWARE\\Ellelix\\Framework";
            string strRegistryKey = "RootPath";

            RegistryKey EllelixSRegKey = Registry.LocalMachine.OpenSubKey(strRegistryPath);

            int iStrPos = 0;
            if (EllelixSRegKey != null)
            {
                object objRegKeyValue = EllelixSRegKey.GetValue(strRegistryKey);
                if (objRegKeyValue != null)
                    RegistryValue = objRegKeyValue.ToString();

                EllelixSRegKey.Close();
            }

            // Keeps the text before "Framework" and appends "SEditorsCommon", e.g.
            // "<root>\Framework\" gives "<root>\SEditorsCommon". A missing or empty value has no
            // "Framework", so Substring throws.
            iStrPos = RegistryValue.IndexOf("Framework", 0, RegistryValue.Length);
            RegistryValue = RegistryValue.Substring(0, iStrPos);

            RegistryValue += "SEditorsCommon";

            return RegistryValue;
        }
        #endregion

        /// <summary>
        /// Method which returns a flag (bool) telling if there's an error during loading or common assembly. 
        /// Also returns the error list info to be logged by the calling assembly.
        /// </summary>
        public bool GetErroList(out ArrayList errorList)
        {
            // Hands out the shared list itself, so adding to it changes ErrorList.
            errorList = this.ErrorList;

            return this.HasErrors;
        }

        public static Assembly ResolveAssembly(Object sender, ResolveEventArgs args, out ArrayList errorlist)
        {
            //Get assembly name from the incoming event arguments.
            AssemblyName assemblyName = new AssemblyName(args.Name);
            string strAssemblyName = assemblyName.Name;

            //If assemblies is not loaded properly. Avoid smart app.
            if (CommonData.CommonAssemblies.Instance.GetErroList(out errorlist))
            {
                // Returning null lets the runtime continue its own probing.
                return null;
            }

            //If Assembly in not in Common assembly. Fall false.
            if (CommonData.CommonAssemblies.Instance.AssembliesList.Contains(strAssemblyName) == false)
            {
                return null;
            }

            //Get the .dll path for assembly name.
            var destPath = System.IO.Path.Combine(CommonData.CommonAssemblies.Instance.customPath, string.Format("{0}.dll", strAssemblyName));

            //Serious error. Assembly file does not exist between path. Failfast!
            if (File.Exists(destPath) == false)
            {
                // This message lands in the shared error list, though HasErrors stays unchanged.
                errorlist.Add("Assembly does not exist in the given path.");
                return null;
            }

            //Upon success, load assembly from the .dll path.
            return Assembly.LoadFrom(destPath);
        }
    }
}
