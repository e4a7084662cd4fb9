/*
 * Turns an XML symbol export into a flat list of SEDatablock variables plus one SEDDT per distinct
 * structured type, then writes both into an .xsy exchange file. ParseByXMLDocument walks the
 * symbol entries by an index k and shares it by ref with the three Fill helpers, which move it
 * past a structure's member entries and return where they stopped. The helpers fill m_ListDDTs and
 * DDTSourceList, which GenerateXSYFileArray reads, so parsing has to come before writing for DDT
 * sources to appear. Nothing shown here clears these lists, so parsing twice on one instance adds
 * to them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace SRTPSymbolicTagProvider
{
    class SEFileManager
    {
        /// <summary>
        /// Top-level variables in file order, filled by ParseByXMLDocument; array element entries
        /// and structure member entries are skipped rather than listed.
        /// </summary>
        private List<SEDatablock> m_ListDataBlocks = new List<SEDatablock>();
        /// <summary>
        /// One SEDDT per distinct structured type name, read by GenerateXSYFileArray to emit the
        /// DDTSource elements.
        /// </summary>
        public List<SEDDT> m_ListDDTs = new List<SEDDT>();

        
        public List<SEDatablock> GetDataBlockList()
        {
            return m_ListDataBlocks;
        }
        /// <summary>
        /// Type names already stored in m_ListDDTs. When several variables share a type, only the
        /// members found for the first one are kept.
        /// </summary>
        public List<string> DDTSourceList = new List<string>();

        // Get methods

         // Function at generate the setexp.xsy, according with  the instance list information
       public void GenerateXSYFileArray(List<SEDatablock> Variablelist, string xsyPath)
        { 
                // Builds a VariablesExchangeFile root holding one dataBlock with a variables
                // element per entry in Variablelist, followed by one DDTSource per stored DDT, and
                // saves the result. The variable list comes from the caller, but the DDTs come
                // from this instance, so they reflect earlier parsing. Any failure is rethrown
                // wrapped with the method name.
                try {
                        XmlDocument xmlDocument = new XmlDocument();
		                //generate <VariablesExchangeFile>
                        XmlElement variablesExchangeFile = xmlDocument.CreateElement(Constants.variablesExchangeFile);
		                //generate <dataBlock>
                        XmlElement DataBlock = xmlDocument.CreateElement(Constants.dataBlock);
		                // Generate <variable> blocks
                        for(int nIdx = 0; nIdx < Variablelist.Count; nIdx++)
                        {
			                XmlElement variables = xmlDocument.CreateElement(Constants.variables);
                            XmlElement attribute = xmlDocument.CreateElement(Constants.attribute);
                            attribute.SetAttribute(Constants.name, Constants.timeStamp);
                            variables.SetAttribute(Constants.name, Variablelist[nIdx].GetName());

				            // The ArrayType check comes first, so an entry with ArrayType 0 keeps
				            // its stored type name even when StructType is set. For structure
				            // arrays that stored name may already hold array text built by the
				            // parser.
				            if( Variablelist[nIdx].GetArrayType()==0)
				            {
						        variables.SetAttribute(Constants.typeName, Variablelist[nIdx].GetTypeName());
				            }
				            else if( Variablelist[nIdx].GetArrayType()==1 || Variablelist[nIdx].GetStructType()==1)
				            {
								            // The range starts at ArrayDim2 and ends at ArrayDim1
								            // - 1. For an atomic 1-D entry parsed with dimensions
								            // 10 and 0 over INT, this gives "ARRAY[0..9] OF INT".
								            variables.SetAttribute(Constants.typeName, Constants.arrayStartName +
										                            Variablelist[nIdx].GetArrayDim2() + Constants.doubleDots +
										                            (Variablelist[nIdx].GetArrayDim1() - 1).ToString() + Constants.arryEndChar + " "
										                            + Constants.OFString + " "
										                            + Variablelist[nIdx].GetTypeName());
				            }
				            else if ( Variablelist[nIdx].GetArrayType()==2 )
				            {
						            // Uses the first dimension for the first range and the second for
						            // the second. With 3 and 4, this gives "ARRAY[0..2,0..3] OF" followed by the type.
						            variables.SetAttribute(Constants.typeName, Constants.arrayStartName +
										                            "0" + Constants.doubleDots +
										                            (Variablelist[nIdx].GetArrayDim1() - 1).ToString() +
                                                                    Constants.commaChar +
						                                              "0" + Constants.doubleDots +
                                                                     (Variablelist[nIdx].GetArrayDim2() - 1).ToString() +
										                             Constants.arryEndChar + " "
										                            + Constants.OFString + " "
										                            + Variablelist[nIdx].GetTypeName());
				            }
				            else 
				            {
					            // Writes the enum name of TagType.Unsupported for any ArrayType
					            // other than 0, 1 or 2.
					            variables.SetAttribute(Constants.typeName, TagSourceLibrary.Data.TagType.Unsupported.ToString());
				            }
				            variables.SetAttribute(Constants.topologicalAddress, Variablelist[nIdx].GetTopologicalAddress());
				            // Appending an empty whitespace node gives the element a child, so it
				            // is saved with a separate end tag instead of as a self-closing tag.
				            variables.AppendChild(xmlDocument.CreateWhitespace(""));
				            DataBlock.AppendChild(variables);
                        }


                        // The root is attached to the document before the DDT loop, which appends
                        // DDTSource elements after the dataBlock and reads
                        // xmlDocument.DocumentElement.
                        variablesExchangeFile.AppendChild(DataBlock);
                        xmlDocument.AppendChild(variablesExchangeFile);




                        //Generate DDT sources
                        for (int idx = 0; idx < m_ListDDTs.Count; idx++)
                        {
                            XmlElement ddtSource = xmlDocument.CreateElement(Constants.DDTSource);
                            DateTime dat = DateTime.Now;
                            ddtSource.SetAttribute(Constants.DDTName, m_ListDDTs[idx].GetName());
                            ddtSource.SetAttribute(Constants.version, Constants.versionNo);
                            // Every DDTSource is stamped with the current time at save and the
                            // fixed version from Constants, not with the SEDDT's own values.
                            ddtSource.SetAttribute(Constants.dateTime, dat.ToString());

                            XmlElement structure = xmlDocument.CreateElement(Constants.structure);


                            for(int jIdx=0;jIdx<m_ListDDTs[idx].GetVariables().Count();jIdx++)
                            {
                                XmlElement variables = xmlDocument.CreateElement(Constants.variables);
                                variables.SetAttribute(Constants.name, m_ListDDTs[idx].GetVariables()[jIdx].GetName());
                                    // The first member's StructType decides the form for every
                                    // member of the DDT. 2 writes the Unsupported name, 1 writes
                                    // ARRAY text from each member's own first dimension, and
                                    // anything else writes the plain member type. Inside this loop
                                    // at least one member exists, so index 0 is valid.
                                    if (m_ListDDTs[idx].GetVariables()[0].GetStructType() == 2)
                                    {
                                        variables.SetAttribute(Constants.typeName, TagSourceLibrary.Data.TagType.Unsupported.ToString());
                                    }
                                    else if (m_ListDDTs[idx].GetVariables()[0].GetStructType() == 1)
                                    {
                                        // Uses each member's own first dimension. With 5, this
                                        // gives "ARRAY[0..4] OF " followed by the member type.
                                        variables.SetAttribute(Constants.typeName, 
                                            Constants.arrayStartName +
                                               "0" + Constants.doubleDots +
                                               (m_ListDDTs[idx].GetVariables()[jIdx].GetArrayDim1() -1).ToString() +
                                                Constants.arryEndChar + " "
                                               + Constants.OFString + " "
                                               + m_ListDDTs[idx].GetVariables()[jIdx].GetTypeName());
                                    }
                                    else
                                    {
                                        variables.SetAttribute(Constants.typeName, m_ListDDTs[idx].GetVariables()[jIdx].GetTypeName());
                                    }
                                    variables.AppendChild(xmlDocument.CreateWhitespace(""));
                                    structure.AppendChild(variables);
                                
                            }
                            ddtSource.AppendChild(structure);
                            XmlNode node = xmlDocument.DocumentElement.LastChild;
                            variablesExchangeFile.AppendChild(ddtSource);
                        }

                        // The .xsy extension is added here, so callers pass the path without it;
                        // an existing file at that path is overwritten.
                        xmlDocument.Save(xsyPath + ".xsy");

                    } // End of try

                    catch(Exception ex)
                    {
						                throw new Exception("Exception in TagsSource::GenerateXSYFileArray", ex);
                    }

        }  // End of function GenerateXSYFileArray(.............)
      
       
        // Read from the XML symbol file and fill the arrays with the content

        public int ParseByXMLDocument(string strXMLPath)
        {
            // Returns 0 on success and -1 on any exception, which covers a missing file, malformed
            // XML, an element with no text child, or dimension text that Convert.ToInt16 rejects.
            // The message printed names only the path, and entries parsed before the failure stay
            // in the lists.
            try
            {
                // FileShare.ReadWrite lets the file be opened even while another process holds it
                // open for writing.
                using (FileStream fs = new FileStream(strXMLPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (XmlTextReader reader = new XmlTextReader(fs))
                    {
                        // With no resolver, external resources such as DTDs are not fetched while
                        // reading.
                        reader.XmlResolver = null;
                        while (reader.Read())
                        {
                            // Each start element the reader meets has its subtree loaded into a
                            // separate XmlDocument, and only a subtree containing a Variables
                            // element is processed.
                            if (reader.IsStartElement())
                            {
                                XmlDocument xmlDoc = new XmlDocument();
                                //Now just load the sub tree. 
                                xmlDoc.Load(reader.ReadSubtree());

                                XmlNode root;
                                // The "//" search looks through the whole loaded subtree, so
                                // Variables and Variable can sit at any depth.
                                root = xmlDoc.SelectSingleNode("//Variables");
                                if (root != null)
                                {
                                    XmlNodeList xListsVariables = xmlDoc.SelectNodes("//Variable");

                                    if (xListsVariables != null)
                                    {
                                        // These five lists are gathered by tag name across the
                                        // whole subtree and read with the same index k. The code
                                        // therefore relies on every entry carrying all five tags,
                                        // in the same order.
                                        var xListsName = xmlDoc.GetElementsByTagName("Name");
                                        var xListsArrayDim1 = xmlDoc.GetElementsByTagName("ArrayDimension1");
                                        var xListsArrayDim2 = xmlDoc.GetElementsByTagName("ArrayDimension2");
                                        var xListsDT = xmlDoc.GetElementsByTagName("DataType");
                                        var xListsIOAddress = xmlDoc.GetElementsByTagName("IOAddress");
                                        // The bound is the number of Variable entries, so every
                                        // variable can start an iteration and a Name outside them
                                        // (the target's) does not.
                                        for (int k = 0; k < xListsVariables.Count; k++)
                                        {
                                            SEDatablock varDataBlock = new SEDatablock();
                                            if (varDataBlock != null)
                                            {
                                                // ChildNodes[0] is the element's text node; an empty
                                                // element has none, which throws and ends the parse
                                                // with -1.
                                                string nameData = xListsName[k].ChildNodes[0].InnerText;
                                                string strArrayDimension1 = xListsArrayDim1[k].ChildNodes[0].InnerText;
                                                string strArrayDimension2 = xListsArrayDim2[k].ChildNodes[0].InnerText;
                                                string strDataType = xListsDT[k].ChildNodes[0].InnerText;
                                                string strIOAddress = xListsIOAddress[k].ChildNodes[0].InnerText;
                                                varDataBlock.SetName(nameData);
                                                // Convert.ToInt16 throws for non-numeric text or
                                                // values outside -32768..32767.
                                                varDataBlock.SetArrayDim1(Convert.ToInt16(strArrayDimension1));
                                                varDataBlock.SetArrayDim2(Convert.ToInt16(strArrayDimension2));
                                                varDataBlock.SetTypeName(strDataType);
                                                varDataBlock.SetTopologicalAddress(strIOAddress);
                                                      
                                                    // The absolute difference of the two dimensions is
                                                    // the number of element entries skipped below for a
                                                    // one-dimensional atomic array.
                                                    Int32 arryDimDiff = Math.Abs(varDataBlock.GetArrayDim1() - varDataBlock.GetArrayDim2());
                                                    // An I/O address containing "%L" has its type
                                                    // replaced by the Unsupported name. strDataType
                                                    // keeps the original text, so the checks below still
                                                    // classify the entry by its original type.
                                                    if(strIOAddress.Contains("%L") == true)
                                                    {
                                                        varDataBlock.SetTypeName(TagSourceLibrary.Data.TagType.Unsupported.ToString());
                                                    }
                                                // A type that is not found in the atomic list is
                                                // treated as a structured type whose member entries
                                                // follow in the list.
                                                if (Array.IndexOf(Constants.atomicTypeLists, strDataType) == -1)
                                                {
                                                    // Moves to the entry after the structure variable,
                                                    // where its members begin. The k-- below cancels the
                                                    // for loop's own increment, so the next iteration
                                                    // starts exactly where the fill helper stopped.
                                                    k++;
                                                    // && binds tighter than ||, so this branch is taken
                                                    // when the name holds both "[" and ",", or when both
                                                    // dimensions are positive.
                                                    if (nameData.Contains("[") && nameData.Contains(",") ||
                                                        Convert.ToInt16(strArrayDimension1) > 0 && Convert.ToInt16(strArrayDimension2) > 0)
                                                    {
                                                        varDataBlock.SetStructType(2);
                                                        // When only the name points to two dimensions, the
                                                        // variable itself is not added and only its members
                                                        // are scanned.
                                                        if (Convert.ToInt16(strArrayDimension1) > 0 && Convert.ToInt16(strArrayDimension2) > 0)
                                                        {
                                                            // Uses the first dimension for the first range and
                                                            // the second dimension for the second.
                                                            varDataBlock.SetStructType(2);
                                                            // Uses the first dimension for the first range and the
                                                            // second for the second. With dimensions 4 and 2 and
                                                            // type Motor, this gives "ARRAY[0..3][0..1] OF Motor". The writer outputs
                                                            // it unchanged because ArrayType stays 0.
                                                            varDataBlock.SetTypeName(Constants.arrayStartName +
                                                                                Convert.ToInt16("0").ToString() + Constants.doubleDots +
                                                             (Convert.ToInt16(strArrayDimension1) - 1).ToString()
                                                             + Constants.arryEndChar
                                                              + Constants.arryStartChar +
                                                                            Convert.ToInt16("0").ToString() + Constants.doubleDots +
                                                             (Convert.ToInt16(strArrayDimension2) - 1).ToString()
                                                             + Constants.arryEndChar + " "
                                                             + Constants.OFString + " " + strDataType);
                                                            m_ListDataBlocks.Add(varDataBlock);
                                                        }
                                                        // The helper both updates k through ref and returns
                                                        // it, so the assignment leaves k at the entry where
                                                        // the member scan stopped.
                                                        k = FillStruct2DArray(xListsName, xListsDT, xListsArrayDim1, varDataBlock, nameData, strDataType, ref k, Convert.ToInt16(strArrayDimension1));
                                                    }
                                                    else if (nameData.Contains("[") || Convert.ToInt16(strArrayDimension1) > 0)  
                                                    {
                                                        // A name holding "[" with a zero first dimension
                                                        // adds nothing to the list and only contributes
                                                        // members to the DDT.
                                                        if (Convert.ToInt16(strArrayDimension1) > 0)
                                                        {
                                                            varDataBlock.SetStructType(1);

                                                            m_ListDataBlocks.Add(varDataBlock);
                                                        }
                                                        k = FillStruct1DArray(xListsName, xListsDT, xListsArrayDim1, varDataBlock, nameData, strDataType, ref k);
                                                    }
                                                    else
                                                    {
                                                        // A plain structure variable is listed with struct
                                                        // type 0 and its members are gathered by
                                                        // FillStructValues.
                                                        varDataBlock.SetStructType(0);
                                                        m_ListDataBlocks.Add(varDataBlock);
                                                        k = FillStructValues(xListsName, xListsDT, xListsArrayDim1, varDataBlock, nameData, strDataType, ref k);

                                                    }
                                                    k--;
                                                }
                                                else if (Array.IndexOf(Constants.atomicTypeLists, strDataType) >= 0 && Convert.ToInt16(strArrayDimension1) > 0)
                                                {
                                                    // For an atomic array with dimensions 3 and 4,
                                                    // ArrayType becomes 2 and k moves ahead by 12, past
                                                    // the element entries; the for loop's increment then
                                                    // lands on the next variable.
                                                    if (Convert.ToInt16(strArrayDimension1) > 0 && Convert.ToInt16(strArrayDimension2) > 0)
                                                    {
                                                        varDataBlock.SetArrayType(2);
                                                        k += Convert.ToInt16(strArrayDimension1) * Convert.ToInt16(strArrayDimension2);
                                                    }
                                                    else
                                                    {
                                                        // For dimensions 10 and 0, ArrayType becomes 1 and k
                                                        // moves ahead by 10.
                                                        varDataBlock.SetArrayType(1);
                                                        k += arryDimDiff;
                                                    }
                                                    m_ListDataBlocks.Add(varDataBlock);
                                                }
                                                else
                                                {
                                                    // A plain atomic scalar is listed as it stands.
                                                    m_ListDataBlocks.Add(varDataBlock);
                                                }
                                            }
                                        
                                        }
                                    }
                                }
                            }
                        }
                        return 0;
                    }
                }
            }
            catch 
            {
                Console.WriteLine("The path of file {0} not exist", strXMLPath);
                return -1;
            }
           
        }

        /// <summary>
        /// Scans forward from k and collects the members of structure variable strName into an
        /// SEDDT named after the type strDDTName, each with struct type 2 and no dimensions. The
        /// scan stops at the first name without a '.', or at a matching member whose first
        /// dimension is 0 or less. A matching member with dimension n moves k ahead by n + 1, and a
        /// dotted name with another prefix moves it by 1; for example, a match with dimension 4 at
        /// k = 5 leaves k at 10.
        /// </summary>
        public int FillStruct2DArray(XmlNodeList xListsName, XmlNodeList xListsDT, XmlNodeList xListsArrayDim1, SEDatablock varDataBlock, string strName, string strDDTName, ref int k, int arrDim1)
        {
            string[] splitedName = new string[10];

            SEDDT varDDT = new SEDDT();
            varDDT.SetName(strDDTName);

            while (k < xListsName.Count)
            {
                string tmpName = xListsName[k].ChildNodes[0].InnerText;
                int tmpDim1 = Convert.ToInt16(xListsArrayDim1[k].ChildNodes[0].InnerText);
                if (tmpName.Contains(".") == false)
                {
                    break;
                }
                splitedName = tmpName.Split('.');
                if (strName.CompareTo(splitedName[0]) == 0)
                {
                    if (tmpDim1 <= 0)
                    {
                        break;
                    }

                    // The member name is the text after strName and the dot, so "Tank.Level" gives
                    // "Level".
                    string memberName = tmpName.Remove(0, strName.Length + 1);
                    string varDataType = xListsDT[k].ChildNodes[0].InnerText;

                    varDDT.AddMember(memberName, varDataType, 2);

                    k = k + tmpDim1;
                }
                k = k + 1;
            }

            // The DDT is stored only when it has members and its type name is not already in
            // DDTSourceList.
            if (varDDT.GetVariables().Count > 0)
            {
                if (DDTSourceList.IndexOf(varDDT.GetName()) == -1)
                {
                    DDTSourceList.Add(varDDT.GetName());
                    m_ListDDTs.Add(varDDT);
                }
            }
        
            return k;
        }

        /// <summary>
        /// Works like FillStruct2DArray, but each member gets struct type 1 and keeps its own first
        /// dimension. GenerateXSYFileArray turns that into ARRAY[0..n-1] OF the member type; a
        /// member with dimension 5 gives "ARRAY[0..4] OF" followed by its type.
        /// </summary>
        public int FillStruct1DArray(XmlNodeList xListsName, XmlNodeList xListsDT, XmlNodeList xListsArrayDim1,  SEDatablock varDataBlock, string strName, string strDDTName, ref int k)
        {
            string[] splitedName = new string[10];
            SEDDT varDDT = new SEDDT();
            varDDT.SetName(strDDTName);

            while ( k < xListsName.Count)
            {
                string tmpName = xListsName[k].ChildNodes[0].InnerText;
                int tmpDim1 = Convert.ToInt16(xListsArrayDim1[k].ChildNodes[0].InnerText);
                if (tmpName.Contains(".") == false)
                {
                    break;
                }
                splitedName = tmpName.Split('.');
                if (strName.CompareTo(splitedName[0]) == 0)
                {
                    if (tmpDim1 <= 0)
                    {
                        break;
                    }

                    string memberName = tmpName.Remove(0,strName.Length +1);
                    string varDataType = xListsDT[k].ChildNodes[0].InnerText;
                    // The second dimension is stored as 0, and the 1-D writer form reads only the
                    // first.
                    varDDT.AddMember(memberName, varDataType, 1, tmpDim1, 0);
                    k = k + tmpDim1;
                }
                k = k + 1;
            }

            if (varDDT.GetVariables().Count > 0)
            {
                if (DDTSourceList.IndexOf(varDDT.GetName()) == -1)
                {
                    DDTSourceList.Add(varDDT.GetName());
                    m_ListDDTs.Add(varDDT);
                }
            }

            return k;
        }

        /// <summary>
        /// If the entry at k has a positive first dimension, the whole structure is handled as a
        /// one-dimensional array instead. Otherwise it takes consecutive entries whose first
        /// dot-separated part equals strName, one entry per step, as struct type 0 members, and
        /// stops at the first entry that does not match.
        /// </summary>
        public int FillStructValues(XmlNodeList xListsName, XmlNodeList xListsDT, XmlNodeList xListsArrayDim1,  SEDatablock varDataBlock, string strName, string strDDTName, ref int k)
        {
            int tmpDim1 = Convert.ToInt16(xListsArrayDim1[k].ChildNodes[0].InnerText);

            if (tmpDim1 > 0)
            {
                 return FillStruct1DArray(xListsName, xListsDT, xListsArrayDim1, varDataBlock, strName, strDDTName, ref k);
            }

            string[] splitedName = new string[0];
          
            SEDDT varDDT = new SEDDT();
            varDDT.SetName(strDDTName);

            while (k < xListsName.Count)
            {
                string tmpName = xListsName[k].ChildNodes[0].InnerText;
                // Contains can also match in the middle of a name; the first-part check below then
                // stops the scan for such an entry.
                if (tmpName.Contains(strName + ".") == false)
                {
                    break;
                }
                splitedName = tmpName.Split('.');
                if (strName.CompareTo(splitedName[0]) == 0)
                {
                    string memberName = tmpName.Remove(0, strName.Length +1);
                    string varDataType = xListsDT[k].ChildNodes[0].InnerText;

                    varDDT.AddMember(memberName, varDataType, 0);

                    k++;
                }
                else
                {
                    break;
                }
            }

            if (varDDT.GetVariables().Count > 0)
            { 
                if (DDTSourceList.IndexOf(varDDT.GetName()) == -1)
                {
                    DDTSourceList.Add(varDDT.GetName());
                    m_ListDDTs.Add(varDDT);
                }
            }
            // k now points at the first entry that is not a member, which the caller's k-- and
            // loop increment bring back to.
            return k;
        }
    }
}
