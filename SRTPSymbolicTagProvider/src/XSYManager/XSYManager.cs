using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using TagSourceLibrary.Data;


namespace XSYManager
{
    /// <summary>
    /// This class serves as a manager for reading and parsing the PLC datatable.
    /// </summary>
    public class XSYManager
    {
        private XDocument _doc;
        /// <summary>
        /// Switched on only by RedefinePrimitiveDatatypes; once set, classification uses the custom
        /// lists exclusively.
        /// </summary>
        private bool useCustomDatatypes;

        /// <summary>
        /// Checks if Topological address is required or not. If it is requried and not found in data table then that
        /// data bloacke will be ignored.
        /// </summary>
        private bool isTopologicalAddressRequired = true;

        /// <summary>
        /// Constructor for the XSYManager class, this will parse the PLC datatable using XDocument(LINQ).
        /// </summary>
        /// <param name="docPath">The file path of the PLC datatable.</param>
        public XSYManager(string docPath)
        {
            useCustomDatatypes = false;

            try
            {
                // The whole document is loaded at construction, so a missing or malformed file
                // fails here rather than on first query.
                _doc = XDocument.Load(docPath);
            }
            catch (Exception exception)
            {
                throw new Exception("Exception in XSYManager::XSYManager", exception);
            }
        }


        /// <summary>
        /// Sets the value isTopologicalAddressRequired to true which means topological address is required.
        /// </summary>
        public void EnableTopologicalAddressField()
        {
            isTopologicalAddressRequired = true;
        }

        /// <summary>
        /// Sets the value isTopologicalAddressRequired to false which means topological address is not required.
        /// </summary>
        public void DisableTopologicalAddressField()
        {
            isTopologicalAddressRequired = false;
        }

        /// <summary>
        /// Redefines the default primitive datatypes (Integers, Real, String and Boolean). This function  
        /// will replace all the types with user defined custom types.
        /// </summary>
        /// <param name="boolDatatypes">Array of String, contains all the user defined custom datatypes for boolean.</param>
        /// <param name="intDatatypes">Array of String, contains all the user defined custom datatypes for int.</param>
        /// <param name="realDatatypes">Array of String, contains all the user defined custom datatypes for real.</param>
        /// <param name="stringDatatypes">Array of String, contains all the user defined custom datatypes for string.</param>
        public void RedefinePrimitiveDatatypes(string[] boolDatatypes, string[] intDatatypes, string[]
            realDatatypes, string[] stringDatatypes)
        {
            // Custom lists are static and only appended to, so repeated calls accumulate entries
            // across all instances.
            if (Constants.boolValuesListCustom == null)
            {
                Constants.boolValuesListCustom = new System.Collections.ArrayList();
            }

            foreach (string type in boolDatatypes)
            {
                Constants.boolValuesListCustom.Add(type);
            }
            if (Constants.intValuesListCustom == null)
            {
                Constants.intValuesListCustom = new System.Collections.ArrayList();
            }

            foreach (string type in intDatatypes)
            {
                Constants.intValuesListCustom.Add(type);
            }
            if (Constants.realValuesListCustom == null)
            {
                Constants.realValuesListCustom = new System.Collections.ArrayList();
            }
            foreach (string type in realDatatypes)
            {
                Constants.realValuesListCustom.Add(type);
            }
            if (Constants.stringValuesListCustom == null)
            {
                Constants.stringValuesListCustom = new System.Collections.ArrayList();
            }
            foreach (string type in stringDatatypes)
            {
                Constants.stringValuesListCustom.Add(type);
            }

            useCustomDatatypes = true;
        }


        /// <summary>
        /// Gets all the members defined in PLC datableble for a specific XElement, e.g A structured
        /// datablock will have different members, and this function will return all those members.
        /// </summary>
        /// <param name="xElement">A specific PLC data block of type XElement.</param>
        /// <returns>The members of the given data block.</returns>
        public IEnumerable<XElement> GetMembersOfDDTSource(XElement xElement)
        {
            try
            {
                return xElement.Elements(Constants.structure)
                    .Elements(Constants.variables)
                    .Select(el => el);

            }
            catch (Exception exception)
            {
                throw new Exception("Exception in XSYManager::GetMembersOfDDTSource(XElement xElement)", exception);
            }
        }

        /// <summary>
        /// Gets all the  defined in PLC data table wrt. name of the datablock, e.g A structured
        /// datablock with a specific name.
        /// </summary>
        /// <param name="xElements">an IEnumerater type XElement</param>
        /// <param name="name">A specific datablock name of default of custom type.</param>
        /// <returns> Specific XElement type datablock</returns>
        public XElement GetMembersOfDDTSource(IEnumerable<XElement> xElements, string name)
        {
            try
            {
                // Attribute comparison is exact and case-sensitive; a missing attribute casts to
                // null and never matches a name.
                return (from el in xElements
                                     where (string)el.Attribute(Constants.DDTName) == name
                                     select el).FirstOrDefault();


            }
            catch (Exception exception)
            {
                throw new Exception("Exception in XSYManager::GetMembersOfDDTSource(IEnumerable<XElement> xElements, string name)", exception);
            }
        }

        /// <summary>
        /// Gets all the DDTSource elements defined in PLC data table, 
        /// DDTSource is one of the definition of name and structure of a datablock.
        /// </summary>
        /// <returns>The DDTSource elements defined in the PLC.</returns>
        public IEnumerable<XElement> GetDDTSource()
        {
            try
            {
                return _doc.Elements(Constants.variablesExchangeFile)
                    .Elements(Constants.DDTSource)
                    .Select(el => el);

            }
            catch (Exception exception)
            {
                throw new Exception("Exception in XSYManager::GetDDTSource", exception);
            }
        }

        /// <summary>
        /// Gets all the PLC datablocks defined in PLC data table.
        /// </summary>
        /// <returns>The datablock variables, filtered on topological address when required.</returns>
        public IEnumerable<XElement> GetDataBlocks()
        {
            try
            {
                if (isTopologicalAddressRequired)
                {
                    // With the requirement on, variables without a topological address attribute
                    // are dropped.
                    return _doc.Elements(Constants.variablesExchangeFile)
                    .Elements(Constants.dataBlock)
                    .Elements(Constants.variables).Where(el => !(el.Attribute(Constants.topologicalAddress) == null));
                }
                else
                {
                    return _doc.Elements(Constants.variablesExchangeFile)
                    .Elements(Constants.dataBlock)
                    .Elements(Constants.variables)
                    .Select(el => el);

                }

            }
            catch (Exception exception)
            {
                throw new Exception("Exception in XSYManager::GetDataBlocks", exception);
            }
        }

        /// <summary>
        /// This function checks the value of HMIStatus, for a PLC datablock by iterating
        /// ove all the attributes, and if it finds an attribute with the name HMIStatus and
        /// value_list as -1 it returns TRUE else returns FALSE.
        /// </summary>
        /// <param name="xElement">A specific datablock.</param>
        /// <returns>TRUE if it can specidy the HMI status, else returns FALSE.</returns>
        public bool CheckHMIStatus(XElement xElement)
        {
            try
            {
                IEnumerable<XElement> xAttributeElements = xElement.Elements(Constants.attribute)
                .Select(el => el);
                foreach (XElement xAttribute in xAttributeElements)
                {
                    // Throws, and is wrapped, if an attribute element lacks the name or value
                    // attribute.
                    if (xAttribute.Attribute(Constants.name).Value == Constants.isVariableHMI)
                    {
                        int val = 0;
                        // A value that does not parse stays 0 and counts as not HMI.
                        int.TryParse(xAttribute.Attribute(Constants.value).Value, out val);
                        if (val == -1)
                        {
                            return true;
                        }
                    }
                }

                return false;

            }
            catch (Exception exception)
            {
                throw new Exception("Exception in XSYManager::CheckHMIStatus", exception);
            }
        }

        /// <summary>
        /// This function is used to get the type of a specifc data block as DataBlockType, e.g 
        /// It will specify the type of a given datablock, and this datablock could be Integer, Real, bool or
        /// a User defined datablock which will then be of type UDT.
        /// </summary>
        /// <param name="xElement">Datablock for which the type is required</param>
        /// <returns>The type of a datablock</returns>
        public DataBlockType GetType(XElement xElement)
        {
            try
            {
                DataBlockType returnValue = new DataBlockType();
                string typeDesc = xElement.Attribute(Constants.typeName).Value;

                try
                {
                    // A missing device type attribute throws here and is swallowed, leaving the
                    // type description unchanged.
                    string deviceType = xElement.Attribute(Constants.deviceType).Value;
                    // Date and time values are handled as strings
                    if (deviceType.Length != 0 && deviceType.Contains("DATE_AND_TIME"))
                    {
                        typeDesc = "STRING";
                        // For arrays the array prefix is kept, for example "ARRAY[1..5] OF
                        // DATE_AND_TIME" becomes "ARRAY[1..5] OF STRING".
                        if (deviceType.Contains("ARRAY["))
                        {
                            string arrayPrefix = deviceType.Replace("DATE_AND_TIME", "");
                            typeDesc = arrayPrefix + typeDesc;
                        }
                    }

                }
                catch (System.Exception)
                {
                }

                InitializeDataBlockType(typeDesc, returnValue);
                SetTagType(returnValue);
                return returnValue;
            }
            catch (Exception exception)
            {
                throw new Exception("Exception in XSYManager::GetType", exception);
            }
        }

        /// <summary>
        /// This function gets the DDTSouce name of a specified element defined in the PLC data
        /// table. 
        /// </summary>
        /// <param name="element">Element for which the DDTSource name is required.</param>
        /// <returns>The DDTSource name of a specified element.</returns>
        public string GetDDTSourceName(XElement element)
        {
            try
            {
                return element.Attribute(Constants.DDTName).Value;

            }
            catch (Exception exception)
            {
                throw new Exception("Exception in XSYManager::GetDDTSourceName", exception);
            }
        }

        /// <summary>
        /// This function gets the name of a specified element defined in the PLC data
        /// table. 
        /// </summary>
        /// <param name="element">Element for which the name is required.</param>
        /// <returns>The name of a specified element.</returns>
        public string GetName(XElement element)
        {
            try
            {
                return element.Attribute(Constants.name).Value;

            }
            catch (Exception exception)
            {
                throw new Exception("Exception in XSYManager::GetName", exception);
            }
        }

        /// <summary>
        /// This function checks if the passed datatype is a primitive type (any type except UDT)
        /// ***See Constants.cs for the formats of any primitive type.***
        /// </summary>
        /// <param name="typeName">The datatype name</param>
        /// <returns>Type of the datatype (any type except UDT)</returns>
        private TagType IsPrimitiveType(string typeName)
        {
            try
            {
                // Default lists are matched lower-cased, custom lists as given, so custom names
                // are case-sensitive.
                if (!useCustomDatatypes)
                {
                    if (Constants.boolValuesList.Contains(typeName.ToLower()))
                    {
                        return TagType.Boolean;
                    }

                    if (Constants.intValuesList.Contains(typeName.ToLower()))
                    {
                        return TagType.Integer;
                    }

                    if (Constants.realValuesList.Contains(typeName.ToLower()))
                    {
                        return TagType.Real;
                    }

                    if (Constants.stringValuesList.Contains(typeName.ToLower()))
                    {
                        return TagType.String;
                    }
                }
                else
                {
                    if (Constants.boolValuesListCustom.Contains(typeName))
                    {
                        return TagType.Boolean;
                    }

                    if (Constants.intValuesListCustom.Contains(typeName))
                    {
                        return TagType.Integer;
                    }

                    if (Constants.realValuesListCustom.Contains(typeName))
                    {
                        return TagType.Real;
                    }

                    if (Constants.stringValuesListCustom.Contains(typeName))
                    {
                        return TagType.String;
                    }
                }
                

                // Anything not matched as primitive is treated as a structure candidate; the
                // caller decides whether it exists.
                return TagType.Structure;
            }
            catch (Exception exception)
            {
                throw new Exception("Exception in XSYManager::IsPrimitiveType", exception);
            }
        }

        /// <summary>
        /// Gets and sets the type of a given datablock as (one of the types defined in TagType.cs)
        /// </summary>
        /// <param name="dbType">The dabablock whose type from the PLC datatable is required.</param>
        private void SetTagType(DataBlockType dbType)
        {
            try
            {
                // Never true for a freshly created block type unless DataBlockType starts in that
                // state.
                if (dbType.tagType == TagType.Unsupported) { return; }
                TagType typeID = IsPrimitiveType(dbType.typeName);

                if (typeID == TagType.Structure)
                {
                    bool exist = TypeExists(dbType.typeName);
                    if (exist == true)
                    {
                        dbType.tagType = TagType.Structure;
                    }
                    else
                    {
                        // A structure type with no matching definition becomes unsupported rather
                        // than failing.
                        dbType.tagType = TagType.Unsupported;
                    }
                }
                else
                {
                    dbType.tagType = typeID;
                }
            }
            catch (Exception exception)
            {
                throw new Exception("Exception in XSYManager::SetTagType", exception);
            }
        }

        /// <summary>
        /// This function checks if a given datablock name exists in PLC datatable. 
        /// e.g This can be usefull when specifying the type a datablock of type UDT,
        /// but as long as the UDT is not found in the datatable, it will be considered 
        /// to be unsupported type.
        /// </summary>
        /// <param name="typeName">The datablock/type name</param>
        /// <returns>TRUE if it exists, falst if not</returns>
        private bool TypeExists(string typeName)
        {
            try
            {
                bool returnValue = false;

                    IEnumerable<XElement> xElements = this.GetDDTSource();
                    // The inner search is repeated once per definition with the same result, so
                    // the answer is true exactly when any definition matches, and false when there
                    // are none.
                    foreach (XElement xElement in xElements)
                    {
                        IEnumerable<XElement> definitions = this.GetDDTSource();

                        XElement matchingDefinition = this.GetMembersOfDDTSource(definitions, typeName);

                        if (matchingDefinition != null)
                        {
                            returnValue = true;
                        }

                    }
                

                return returnValue;

            }
            catch (Exception exception)
            {
                throw new Exception("Exception in XSYManager::TypeExists", exception);
            }
        }

        /// <summary>
        /// Initilizes the dbType with appropriate arraysize and values.
        /// !!!!!!!!!! See Constants.cs for the array representation,
        /// and in DataBlockType.cs for the values of the dbType.!!!!!!!!!
        /// </summary>
        /// <param name="typeDescription">The type description of the datablock.</param>
        /// <param name="dbType">The datablock type to initialize.</param>
        private void InitializeDataBlockType(string typeDescription, DataBlockType dbType)
        {
            try
            {
                string typeName = "";
                // Skips past the "OF" keyword and the following space to reach the element type
                // name.
                int offset = 3;

                if (typeDescription.StartsWith(Constants.arrayStartName))
                {
                    dbType.isArray = true;
                    // Assumes the OF marker is present; if not, IndexOf gives -1 and the start
                    // becomes 2.
                    int indexOfOF = typeDescription.IndexOf(Constants.OFString) + offset;
                    typeName = typeDescription.Substring(indexOfOF);
                    string afterBracket = typeDescription.Split(Constants.arryStartChar)[1];
                    string arrayInfo = afterBracket.Split(Constants.arryEndChar)[0];
                    this.SetArrayDims(arrayInfo, dbType, true);
                }
                else if (typeDescription.Contains(Constants.arryStartChar) && !typeDescription.ToUpper().Contains(Constants.StringType.ToUpper()))
                {
                    dbType.isArray = true;
                    typeName = typeDescription.Split(Constants.arryStartChar)[0];
                    string afterBracket = typeDescription.Split(Constants.arryStartChar)[1];
                    string arrayInfo = afterBracket.Split(Constants.arryEndChar)[0];
                    this.SetArrayDims(arrayInfo, dbType, false);
                }
                else
                {
                    typeName = typeDescription;
                }

                // Any description mentioning the string type, such as a sized string, collapses to
                // the plain string type name.
                if (typeName.ToUpper().Contains(Constants.StringType.ToUpper()))
                {
                    typeName = Constants.StringType;
                }

                dbType.typeName = typeName;
            }
            catch (Exception exception)
            {
                throw new Exception("Exception in XSYManager::InitializeDataBlockType", exception);
            }
        }

        /// <summary>
        /// Sets the array dimensions of a given dbType (datablock type).
        /// </summary>
        /// <param name="arrayInfo">Array with appropriate row and col dimensions.</param>
        /// <param name="dbType">Type of the dbType.</param>
        private void SetArrayDims(string arrayInfo, DataBlockType dbType, bool isRangeForm)
        {
            try
            {
                List<int> dimensions = new List<int>();
                if (isRangeForm)
                {
                    string[] ranges = arrayInfo.Split(Constants.commaChar);
                    foreach (string r in ranges)
                    {
                        // The lower bound ends at "..", or after one character when there is none.
                        int indexOf = Math.Max(r.IndexOf(".."), 1); ;
                        int valMin = -1, valMax = -1, size = -1;
                        int.TryParse(r.Substring(0, indexOf), out valMin);
                        // For "0..9" the bounds are 0 and 9, giving a length of 10; a missing
                        // upper bound leaves it -1.
                        if ((indexOf + 2) < r.Length) { int.TryParse(r.Substring(indexOf + 2), out valMax); }
                        size = valMax - valMin + 1;
                        dimensions.Add(size);
                    }
                }
                else
                {
                    string[] ranges = arrayInfo.Split(Constants.commaChar);
                    foreach (string r in ranges)
                    {
                        int size = 1;
                        // A non-numeric size leaves the out value at 0, since TryParse overwrites
                        // it on failure.
                        int.TryParse(r, out size);
                        dimensions.Add(size);
                    }
                }

                dbType.ArrayDims = dimensions;
                if (dbType.ArrayDims.Count() > 0)
                {
                    // arraySize holds the last dimension only, for example [2,3] gives 3.
                    dbType.arraySize = dbType.ArrayDims.ElementAt(dbType.ArrayDims.Count - 1);
                }
                else
                {
                    dbType.arraySize = 0;
                }

            }
            catch (Exception exception)
            {
                throw new Exception("Exception in XSYManager::SetArrayDims", exception);
            }
        }

    }
}
