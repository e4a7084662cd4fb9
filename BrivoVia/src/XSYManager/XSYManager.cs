/*
 * Reads an XML variables-exchange document, loaded once in the constructor, and turns its
 * data-block variables and DDT source definitions into TagSourceLibrary DataBlockType
 * descriptions. Callers get elements from GetDataBlocks, GetDDTSource and GetMembersOfDDTSource,
 * then pass each variable element to GetType, GetName or CheckHMIStatus. GetType builds a type
 * string, InitializeDataBlockType splits off array syntax and fills dimensions through
 * SetArrayDims, and SetTagType then labels the type primitive, Structure (the name matches a DDT
 * source) or Unsupported. Two settings change results: the topological-address flag filters
 * GetDataBlocks, and RedefinePrimitiveDatatypes switches primitive matching to lists kept in
 * static BrivoVia.Constants fields, so it must be called before GetType to take effect. Most
 * methods rethrow any failure as a new Exception naming the method, with the original as inner
 * exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TagSourceLibrary.Data;

namespace XSYManager
{
    public class XSYManager
    {
        /// <summary>
        /// Parsed once by the constructor and never reloaded; every query reads from this tree.
        /// </summary>
        private XDocument _doc;

        /// <summary>
        /// Defaults to true, so GetDataBlocks filters by topological address unless
        /// DisableTopologicalAddressField is called first.
        /// </summary>
        private bool isTopologicalAddressRequired = true;

        /// <summary>
        /// Stays false until RedefinePrimitiveDatatypes runs on this instance; nothing here sets it
        /// back to false.
        /// </summary>
        private bool useCustomDatatypes = false;

        public XSYManager(string docPath)
        {
            try
            {
                // XDocument.Load throws on a missing file or malformed XML; the catch below wraps
                // that with the original as inner exception.
                _doc = XDocument.Load(docPath);
            }
            catch (Exception e)
            {
                throw new Exception("Exception in XSYManager::XSYManager", e);
            }
        }

        /// <summary>
        /// Enables topological address field.
        /// </summary>
        public void EnableTopologicalAddressField()
        {
            this.isTopologicalAddressRequired = true;
        }

        /// <summary>
        /// Disables topological address field.
        /// </summary>
        public void DisableTopologicalAddressField()
        {
            this.isTopologicalAddressRequired = false;
        }

        /// <summary>
        /// Redefines the primitive datatypes.
        /// </summary>
        /// <param name="boolDatatypes">The bool datatypes.</param>
        /// <param name="intDatatypes">The int datatypes.</param>
        /// <param name="realDatatypes">The real datatypes.</param>
        /// <param name="stringDatatypes">The string datatypes.</param>
        public void RedefinePrimitiveDatatypes(string[] boolDatatypes, string[] intDatatypes, string[] realDatatypes, string[] stringDatatypes)
        {
            // The custom lists are static on BrivoVia.Constants, so they are shared by every
            // XSYManager and are only created when still null, never cleared.
            if (BrivoVia.Constants.boolValuesListCustom == null)
            {
                BrivoVia.Constants.boolValuesListCustom = new ArrayList();
            }
            // Values are appended, not replaced: calling this twice with {"BOOL"} leaves "BOOL" in
            // the list twice. Each array argument must be non-null, since foreach over null throws
            // and this method has no wrapping catch.
            foreach (string val in boolDatatypes)
            {
                BrivoVia.Constants.boolValuesListCustom.Add(val);
            }
            if (BrivoVia.Constants.intValuesListCustom == null)
            {
                BrivoVia.Constants.intValuesListCustom = new ArrayList();
            }
            foreach (string val in intDatatypes)
            {
                BrivoVia.Constants.intValuesListCustom.Add(val);
            }
            if (BrivoVia.Constants.realValuesListCustom == null)
            {
                BrivoVia.Constants.realValuesListCustom = new ArrayList();
            }
            foreach (string val in realDatatypes)
            {
                BrivoVia.Constants.realValuesListCustom.Add(val);
            }
            if (BrivoVia.Constants.stringValuesListCustom == null)
            {
                BrivoVia.Constants.stringValuesListCustom = new ArrayList();
            }
            foreach (string val in stringDatatypes)
            {
                BrivoVia.Constants.stringValuesListCustom.Add(val);
            }
            // The flag is per instance while the lists are shared, so another instance that never
            // called this still uses the default lists.
            this.useCustomDatatypes = true;
        }

        /// <summary>
        /// Gets the members of ddt source.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        /// <returns></returns>
        public IEnumerable<XElement> GetMembersOfDDTSource(XElement xElement)
        {
            try
            {
                // Returns the variables elements under each structure child; the query is deferred
                // and runs when the caller enumerates it.
                return from el in xElement.Elements(BrivoVia.Constants.structure).Elements(BrivoVia.Constants.variables)
                       select el;
            }
            catch (Exception e)
            {
                throw new Exception("Exception in XSYManager::GetMembersOfDDTSource(XElement xElement)", e);
            }
        }

        /// <summary>
        /// Gets the members of ddt source.
        /// </summary>
        /// <param name="xElements">The x elements.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public XElement GetMembersOfDDTSource(IEnumerable<XElement> xElements, string name)
        {
            try
            {
                // Compares the DDTName attribute by exact, case-sensitive string equality and
                // returns null when no element matches; the string cast gives null for a missing
                // attribute, so such elements don't match a non-null name.
                return (from el in xElements
                        where (string)el.Attribute(BrivoVia.Constants.DDTName) == name
                        select el).FirstOrDefault();
            }
            catch (Exception e)
            {
                throw new Exception("Exception in XSYManager::GetMembersOfDDTSource(IEnumerable<XElement> xElements, string name)", e);
            }
        }

        /// <summary>
        /// Gets the DDT source.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<XElement> GetDDTSource()
        {
            try
            {
                // _doc.Elements looks only at the root, so results appear only when the root
                // element is named variablesExchangeFile.
                return from el in _doc.Elements(BrivoVia.Constants.variablesExchangeFile).Elements(BrivoVia.Constants.DDTSource)
                       select el;
            }
            catch (Exception e)
            {
                throw new Exception("Exception in XSYManager::GetDDTSource", e);
            }
        }

        /// <summary>
        /// Gets the data blocks.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<XElement> GetDataBlocks()
        {
            try
            {
                // The flag is read when GetDataBlocks is called, not when the result is
                // enumerated, so toggling it later doesn't change a sequence already returned.
                if (isTopologicalAddressRequired)
                {
                    // Keeps only variables that carry a topologicalAddress attribute, whatever its
                    // value, even an empty one.
                    return from el in _doc.Elements(BrivoVia.Constants.variablesExchangeFile).Elements(BrivoVia.Constants.dataBlock).Elements(BrivoVia.Constants.variables)

                           where el.Attribute(BrivoVia.Constants.topologicalAddress) != null
                           select el;
                }
                return from el in _doc.Elements(BrivoVia.Constants.variablesExchangeFile).Elements(BrivoVia.Constants.dataBlock).Elements(BrivoVia.Constants.variables)
                       select el;


            }
            catch (Exception e)
            {
                throw new Exception("Exception in XSYManager::GetDataBlocks", e);
            }
        }

        /// <summary>
        /// Checks the HMI status.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        /// <returns></returns>
        public bool CheckHMIStatus(XElement xElement)
        {
            try
            {
                // Scans the attribute child elements; a child lacking a name or value attribute
                // throws and is rethrown wrapped.
                IEnumerable<XElement> attributes = from el in xElement.Elements(BrivoVia.Constants.attribute)
                                                   select el;
                foreach (XElement varAttribute in attributes)
                {
                    if (varAttribute.Attribute(BrivoVia.Constants.name).Value == BrivoVia.Constants.isVariableHMI)
                    {
                        int val = 0;
                        // TryParse writes 0 on failure, so a value such as "abc" counts as not HMI
                        // and the scan continues.
                        int.TryParse(varAttribute.Attribute(BrivoVia.Constants.value).Value, out val);
                        // Only the exact value -1 marks the variable as HMI; the first such match
                        // returns true, and "1" or "0" do not stop the scan.
                        if (val == -1)
                        {
                            return true;
                        }


                    }
                }
                return false;
            }
            catch (Exception e)
            {
                throw new Exception("Exception in XSYManager::CheckHMIStatus", e);
            }
        }

        /// <returns>A type description of the PLC variable with respect to the TagSourceLibrary</returns>
        public DataBlockType GetType(XElement xElement)
        {
            try
            {
                DataBlockType dbType = new DataBlockType();
                // The typeName attribute is required; if it is missing, the null access throws and
                // is rethrown wrapped.
                string initType = xElement.Attribute(BrivoVia.Constants.typeName).Value;
                // Any failure reading deviceType, including a missing attribute, is swallowed and
                // initType keeps the typeName value.
                try
                {
                    string initDeviceType = xElement.Attribute(BrivoVia.Constants.deviceType).Value;
                    // A DATE_AND_TIME device type is described as STRING, overriding typeName.
                    if (initDeviceType.Length > 0 && initDeviceType.Contains("DATE_AND_TIME"))
                    {
                        initType = "STRING";
                        if (initDeviceType.Contains("ARRAY["))
                        {
                            // Example: deviceType "ARRAY[0..3] OF DATE_AND_TIME" becomes
                            // "ARRAY[0..3] OF " and then "ARRAY[0..3] OF STRING", so the array
                            // bounds survive the type substitution.
                            string replacedString = initDeviceType.Replace("DATE_AND_TIME", "");
                            initType = replacedString + initType;
                        }
                    }
                }
                catch (Exception)
                { }
                // Must run before SetTagType: it sets typeName and may already mark the type
                // Unsupported, which SetTagType then keeps.
                InitializeDataBlockType(initType, dbType);
                SetTagType(dbType);
                // The returned object carries isArray, ArrayDims, arraySize, typeName and tagType
                // as set by the two calls above.
                return dbType;
            }
            catch (Exception e)
            {
                throw new Exception("Exception in XSYManager::GetType", e);
            }
        }

        /// <summary>
        /// Gets name of the ddt source.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns></returns>
        public string GetDDTSourceName(XElement element)
        {
            try
            {
                // A missing DDTName attribute throws instead of returning null, and the error is
                // rethrown wrapped.
                return element.Attribute(BrivoVia.Constants.DDTName).Value;
            }
            catch (Exception e)
            {
                throw new Exception("Exception in XSYManager::GetDDTSourceName", e);
            }
        }

        /// <summary>
        /// Gets the name of the data block.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns></returns>
        public string GetName(XElement element)
        {
            try
            {
                // A missing name attribute throws instead of returning null, and the error is
                // rethrown wrapped.
                return element.Attribute(BrivoVia.Constants.name).Value;
            }
            catch (Exception e)
            {
                throw new Exception("Exception in XSYManager::GetName", e);
            }
        }

        /// <summary>
        /// Are the primitive types.
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        /// <returns>
        /// Structure if type name is not a primitive otherwise TagType
        /// </returns>
        private TagType IsPrimitiveType(string typeName)
        {
            try
            {
                // Default lists are matched against the lowercased name, custom lists against the
                // name exactly as written; with custom types on, the default lists are not
                // consulted at all.
                if (!this.useCustomDatatypes)
                {
                    // Checks run in the order bool, int, real, string, so a name placed in two
                    // lists gets the first match.
                    if (BrivoVia.Constants.boolValuesList.Contains(typeName.ToLower()))
                    { return TagType.Boolean; }
                    if (BrivoVia.Constants.intValuesList.Contains(typeName.ToLower()))
                    { return TagType.Integer; }
                    if (BrivoVia.Constants.realValuesList.Contains(typeName.ToLower()))
                    { return TagType.Real; }
                    if (BrivoVia.Constants.stringValuesList.Contains(typeName.ToLower()))
                    { return TagType.String; }
                }
                else
                {
                    if (BrivoVia.Constants.boolValuesListCustom.Contains(typeName))
                    { return TagType.Boolean; }
                    if (BrivoVia.Constants.intValuesListCustom.Contains(typeName))
                    { return TagType.Integer; }
                    if (BrivoVia.Constants.realValuesListCustom.Contains(typeName))
                    { return TagType.Real; }
                    if (BrivoVia.Constants.stringValuesListCustom.Contains(typeName))
                    { return TagType.String; }
                }
                // Structure here only means "not primitive"; SetTagType decides whether a matching
                // DDT source exists.
                return TagType.Structure;
            }
            catch (Exception e)
            {
                throw new Exception("Exception in XSYManager::IsPrimitiveType", e);
            }
        }

        /// <summary>
        /// Set the type of a data block in order to use it in the TagSourceLibrary.
        /// </summary>
        /// <param name="dbType">Type of the data block.</param>
        private void SetTagType(DataBlockType dbType)
        {
            try
            {

                // Keeps a Unsupported set while parsing array bounds.
                if (dbType.tagType == TagType.Unsupported) { return; }
                TagType primeType = IsPrimitiveType(dbType.typeName);

                // A non-primitive name that matches a DDT source is Structure; any other unknown name
                // becomes Unsupported.
                if (primeType == TagType.Structure)
                {
                    // An unknown type name such as a misspelled primitive lands here and becomes
                    // Unsupported.
                    bool typeExists = TypeExists(dbType.typeName);
                    if (typeExists)
                    {
                        dbType.tagType = TagType.Structure;
                        return;
                    }
                    else
                    {
                        dbType.tagType = TagType.Unsupported;
                        return;
                    }
                }
                else
                {
                    dbType.tagType = primeType;
                    return;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception in XSYManager::SetTagType", e);
            }


        }

        /// <summary>
        /// Types the exists.
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        /// <returns></returns>
        private bool TypeExists(string typeName)
        {
            try
            {
                bool exists = false;

                // Returns true when any DDTSource element has a DDTName exactly equal to typeName;
                // with no DDT sources in the document the loop never runs and the result is false.
                IEnumerable<XElement> elements = GetDDTSource();

                foreach (XElement element in elements)
                {

                    IEnumerable<XElement> ddtSource = GetDDTSource();


                    XElement member = GetMembersOfDDTSource(ddtSource, typeName);

                    if (member != null)
                    {
                        exists = true;
                    }



                }
                return exists;
            }
            catch (Exception e)
            {
                throw new Exception("Exception in XSYManager::TypeExists", e);
            }
        }



        /// <summary>
        /// Initializes the type of the data block.
        /// </summary>
        /// <param name="typeDescription">The type description.</param>
        /// <param name="dbType">Type of the data block.</param>
        private void InitializeDataBlockType(string typeDescription, DataBlockType dbType)
        {
            try
            {
                string typeName = "";
                // The element type name is taken to start three characters after the position
                // where OFString is found.
                int offsetOF = 3;


                //check if Variable is ARRAY_xxx_OF format
                if (typeDescription.StartsWith(BrivoVia.Constants.arrayStartName))
                {
                    dbType.isArray = true;
                    // The element type is everything after that offset to the end of the
                    // description.
                    int typeNameStart = typeDescription.IndexOf(BrivoVia.Constants.OFString) + offsetOF;
                    typeName = typeDescription.Substring(typeNameStart);

                    //get number of dimensions
                    string textAfterBracket = typeDescription.Split(BrivoVia.Constants.arryStartChar)[1];
                    // Only the first bracket pair is read: arraySizes is the text between the
                    // first arryStartChar and the next arryEndChar.
                    string arraySizes = textAfterBracket.Split(BrivoVia.Constants.arryEndChar)[0];

                    //for ARRAY_ xxx_OF use (0..9) token 
                    SetArrayDims(arraySizes, dbType, true);

                }
                else if (typeDescription.Contains(BrivoVia.Constants.arryStartChar) && !typeDescription.ToUpper().Contains(BrivoVia.Constants.StringType.ToUpper()))
                {
                    // Bracketed names that are not string types are arrays whose element type is
                    // the text before the bracket and whose sizes are plain counts.
                    dbType.isArray = true;
                    typeName = typeDescription.Split(BrivoVia.Constants.arryStartChar)[0];

                    //get number of dimensions
                    string textAfterBracket = typeDescription.Split(BrivoVia.Constants.arryStartChar)[1];
                    string arraySizes = textAfterBracket.Split(BrivoVia.Constants.arryEndChar)[0];

                    //for STRING[] use size token
                    SetArrayDims(arraySizes, dbType, false);

                }
                else
                {
                    typeName = typeDescription;
                }
                // Any name containing StringType in any case is collapsed to StringType exactly; a
                // bracketed string length therefore never makes an array, because the branch above
                // excludes string types.
                if (typeName.ToUpper().Contains(BrivoVia.Constants.StringType.ToUpper()))
                {
                    typeName = BrivoVia.Constants.StringType;
                }

                // This name is what SetTagType later matches against the primitive lists and DDT
                // sources.
                dbType.typeName = typeName;

            }
            catch (Exception e)
            {
                throw new Exception("Exception in XSYManager::InitializeDataBlockType", e);
            }
        }

        /// <summary>
        /// Sets the array dims.
        /// </summary>
        /// <param name="arrayInfo">The information about array dimensions.</param>
        /// <param name="dbType">Type of the data block.</param>
        /// <param name="isSingle">if set to <c>true</c> Array is of type ARRAY[..]; otherwise it is of type ARRAY[]</param>
        private void SetArrayDims(string arrayInfo, DataBlockType dbType, bool isSingle)
        {
            try
            {
                List<int> dims = new List<int>();
                if (isSingle)
                {
                    // Each comma-separated token is one dimension written as begin..end.
                    string[] sizeTokens = arrayInfo.Split(BrivoVia.Constants.commaChar);

                    foreach (string token in sizeTokens)
                    {
                        // If ".." is missing (-1) or at position 0, position 1 is used, so begin
                        // is read from the first character only; for "0..9" the position is 1,
                        // begin is 0 and end is 9.
                        int poDots = Math.Max(token.IndexOf(".."), 1);
                        int beginNumber = -1;
                        int endNumber = -1;
                        int.TryParse(token.Substring(0, poDots), out beginNumber);
                        // End is parsed only when text follows ".."; for a token such as "0.." or
                        // "5" it stays -1, which marks the type Unsupported below.
                        if (poDots + 2 < token.Length)
                        {
                            int.TryParse(token.Substring(poDots + 2), out endNumber);
                        }

                        // Any dimension not starting at 0, or with end below begin, marks the
                        // whole type Unsupported; SetTagType then returns early and leaves that
                        // tag type alone.
                        if (beginNumber != 0 || endNumber < beginNumber)
                        {
                            dbType.tagType = TagType.Unsupported;
                        }

                        // "0..9" gives 9 - 0 + 1 = 10; "0.." gives -1 - 0 + 1 = 0.
                        int newDim = endNumber - beginNumber + 1;
                        dims.Add(newDim);
                    }
                }
                else
                {
                    string[] sizeTokens = arrayInfo.Split(BrivoVia.Constants.commaChar);
                    foreach (string token in sizeTokens)
                    {
                        int arrSize = 1;
                        // TryParse writes 0 on failure, so an empty or non-numeric token gives a
                        // dimension of 0, not 1.
                        int.TryParse(token, out arrSize);
                        dims.Add(arrSize);
                    }
                }

                dbType.ArrayDims = dims;
                // arraySize holds the last dimension: "0..3,0..9" gives ArrayDims [4, 10] and
                // arraySize 10.
                if (dbType.ArrayDims.Count() > 0) { dbType.arraySize = dbType.ArrayDims.ElementAt(dbType.ArrayDims.Count - 1); } else { dbType.arraySize = 0; }

            }
            catch (Exception e)
            {
                throw new Exception("Exception in XSYManager::SetArrayDims", e);
            }
        }
    }
}
