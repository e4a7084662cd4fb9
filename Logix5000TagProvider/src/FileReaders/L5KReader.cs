using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;


namespace Logix5000TagProvider.FileReaders
{
    internal class L5KReader
    {
        public IList<Logix5000TagProvider.DataStructures.DataType> DataTypeList;
        public IList<Logix5000TagProvider.DataStructures.TagClass> TagList;

        public IList<Logix5000TagProvider.DataStructures.Program> ProgramList;

        private string constDataType = "DATATYPE ";
        private string constDataTypeEnd = "END_DATATYPE";

        private string constTag = "TAG";
        private string constTagEnd = "END_TAG";

        private string constProgram = "PROGRAM "; 
        private string constProgramEnd = "END_PROGRAM"; 


        private string constEncodedData = "ENCODED_DATA";
        private string constEncodedDataEnd = "END_ENCODED_DATA";

        private string constAddOn = "ADD_ON_INSTRUCTION_DEFINITION ";
        private string constAddOnEnd = "END_ADD_ON_INSTRUCTION_DEFINITION";

        public L5KReader()
        {
            DataTypeList = new List<Logix5000TagProvider.DataStructures.DataType>();
            TagList = new List<Logix5000TagProvider.DataStructures.TagClass>();
            ProgramList = new List<Logix5000TagProvider.DataStructures.Program>();
        }

        public IList<Logix5000TagProvider.DataStructures.DataType> GetDataTypeList()
        {
            return DataTypeList;
        }

        public IList<Logix5000TagProvider.DataStructures.TagClass> GetTagList()
        {
            return TagList;
        }

        public IList<Logix5000TagProvider.DataStructures.Program> GetProgramList()
        {
            return ProgramList;
        }

        // Public function to start the reading process, takes file location on PC.
        public void ReadFile(string filePath, string predefinedFilePath)
        {
            // We need a stream reader to read the file in
            StreamReader srL5Kfile = new StreamReader(filePath);

            // Read the entire file as a string. We can leave it as a string because of the number of file manipulations needed.
            string L5Kfile = srL5Kfile.ReadToEnd();
            // The untouched copy is kept because the ENCODED_DATA blocks are removed from the
            // working string below but are still read later to build the add-on instruction types.
            string L5Kfile_original = L5Kfile;
            // If file is empty we can quit now. We can't read from an empty file
            if (L5Kfile.Equals(""))
                return;

            // We need to remove all ENCODED_DATA and ADD_ON_INSTRUCTIONS because we should not
            // try and import the AOI for PLUTO.
            L5Kfile = StringManipulation.RemoveAllBlocks(L5Kfile, constEncodedData, constEncodedDataEnd);
            // Add-on instruction definitions are stripped so their inner TAG and PROGRAM-like
            // sections cannot be mistaken for controller tags or programs further down.
            L5Kfile = StringManipulation.RemoveAllBlocks(L5Kfile, constAddOn, constAddOnEnd);

            // We need a StreamReader to read in the predefined file.
            StreamReader srPredefinedfile = new StreamReader(predefinedFilePath);
            
            string PredefinedFile = srPredefinedfile.ReadToEnd();

            // We want the PredefinedFile and the L5kFile to be used to create the list of datatypes in one function so we merge the L5K,
            // before we delete the datatypes in the L5K.
            List<string> dataTypeBlocks = new List<string>();
            // Predefined types are added first, so they come before the project's own types in the
            // combined list and in DataTypeList.
            dataTypeBlocks.AddRange(StringManipulation.GetAllBlocks(PredefinedFile, constDataType, constDataTypeEnd));
            dataTypeBlocks.AddRange(StringManipulation.GetAllBlocks(L5Kfile, constDataType, constDataTypeEnd));

            // The DATATYPE blocks must be removed before the TAG block is located, since GetBlock
            // and GetAllBlocks match "TAG" anywhere, including inside a type definition.
            L5Kfile = StringManipulation.RemoveAllBlocks(L5Kfile, constDataType, constDataTypeEnd);

            // First we will extract and build all the different lists that make up what a L5K contains,
            // So let's start with the datatypes. Call GetAllBlocks with the strings above and get a list of all DataType blocks.
            DataTypeList = BuildDataTypeList(dataTypeBlocks);

            // Get all blocks of ENCODED_DATA
            IList<string> aoiEncodedDataBlocks = StringManipulation.GetAllBlocks(L5Kfile_original, constEncodedData, constEncodedDataEnd);
            // Each ENCODED_DATA block that describes an add-on instruction becomes one extra
            // DataType whose members are the instruction's visible parameters.
            foreach (string aoiEncodedBlock in aoiEncodedDataBlocks)
            {
                // from the encoded block, get the name of the name of the encoded type
                // By extension this is the name of the AOI or AddOnInstructionDefinition
                string aoiEncodeName = GetAOIEncodedName(aoiEncodedBlock);

                // An empty name means the block was not an add-on instruction definition or its
                // Name could not be read, so the block is skipped.
                if (aoiEncodeName != "")
                {
                    // extract the Parameters from the encoded data.
                    // This will allow us to treat AOIs like regular datatypes
                    // Create a list of the raw strings
                    List<string> rawMembers = GetRawListOfAOIMembers(aoiEncodedBlock);

                    DataStructures.DataType dataType = new DataStructures.DataType();
                    dataType.Name = aoiEncodeName.Trim();
                    // Add-on instruction types are never string family, so they are never removed
                    // by the string-family filter below.
                    dataType.FamilyType = "NoFamily";
                    dataType.MembersList = BuildParametersList(rawMembers, dataType.Name, dataType.FamilyType);

                    //Add it to the master list
                    DataTypeList.Add(dataType);
                }
            }

           

            // BuildDataTypeList can add a null for any block, and the string-family filter below
            // reads FamilyType on every item, so nulls are dropped first.
            DataTypeList = (from item in DataTypeList
                            where item != null
                            select item).ToList();

            // Get all blocks of tags
            string tagBlock = StringManipulation.GetBlock(L5Kfile, constTag, constTagEnd);
            // Only the first TAG block is the controller scope; it is removed so the program
            // blocks searched next do not contain it.
            L5Kfile = StringManipulation.RemoveBlock(L5Kfile, constTag, constTagEnd);

            // call BuildTagList and store result in the controller list
            TagList = BuildTagList(tagBlock);

            // remove null entries
            TagList = (from item in TagList
                       where item != null
                       select item).ToList();

            // Get all blocks of programs
            IList<string> programBlocks = StringManipulation.GetAllBlocks(L5Kfile, constProgram, constProgramEnd);

            // remove Program:End_Program block
            L5Kfile = StringManipulation.RemoveAllBlocks(L5Kfile, constProgram, constProgramEnd);

            // call build program list
            ProgramList = BuildProgramList(programBlocks);
            // The program tag fix-up below indexes every program, so nulls are dropped here.
            ProgramList = (from item in ProgramList
                           where item != null
                           select item).ToList();

            // attempt to fix string family and string family members
            IList<string> StringFamilyList = BuildStringFamilyList(DataTypeList);

            // remove all string family members from datatypelist
            DataTypeList = (from item in DataTypeList
                            where item.FamilyType != "StringFamily"
                            select item).ToList();

            // change any tags that are of type STRING to a string familytype
            FixStringFamilyTag(StringFamilyList, ref TagList);

            // String-family type names found in any data type, predefined or project, are
            // rewritten to STRING in every program's tag list.
            for (int i = 0; i < ProgramList.Count(); i++ )
            {
                //change any programmetags that are string family to strings
                FixStringFamilyTag(StringFamilyList, ref ProgramList[i].ProgramTags);
            }

            // This runs after the string-family types are removed, so only the remaining types
            // have members rewritten to STRING.
            for (int i = 0; i < DataTypeList.Count(); i++)
            {
                //change any datatype members that are string family to string
                FixStringFamilyDataTypeMember(StringFamilyList, ref DataTypeList[i].MembersList);
            }
        }

        // Get the name of the Encoded data
        private string GetAOIEncodedName(string l5kSection)
        {
            // encoded name is in the first paramter

            int begin = StringManipulation.SafeIndexOf(l5kSection, "(");
            // Both searches skip quoted text, so a parenthesis inside a quoted value is ignored.
            int end = StringManipulation.SafeIndexOf(l5kSection, ")");

            // Substring takes a length here, not an end index, so the slice runs from the "(" for
            // as many characters as the ")" position, which is enough to hold the whole attribute
            // list.
            string parameter = l5kSection.Substring(begin, end);

            List<string> individualAttributes = StringManipulation.SafeSplit(parameter, ",").ToList();

            // A name is returned only when EncodedType marks the block as an add-on instruction
            // definition, whatever order the attributes appear in.
            bool validAoiFound = false;
            string aoiName = "";

            //find attribute with type encoded
            foreach (string attribute in individualAttributes)
            {
                // Name of the aoi is in the Name attrubite for the AddOnInstructionDefinition
                if (attribute.Contains("EncodedType") && attribute.Contains("ADD_ON_INSTRUCTION_DEFINITION"))
                {
                    validAoiFound = true;
                }

                // Any attribute containing "Name" matches, so a later such attribute overwrites an
                // earlier name.
                if (attribute.Contains("Name"))
                {
                    // An attribute has the form Name := "value"; a Name attribute without ":="
                    // makes the whole block count as not an add-on instruction.
                    List<string> nameAttributeList = StringManipulation.SafeSplit(attribute, ":=").ToList();
                    if (nameAttributeList.Count > 1)
                    {
                        try
                        {
                            aoiName = nameAttributeList[1].TrimStart().TrimEnd();
                            // pos1 finds the opening quote and pos2 the closing one; the substring
                            // keeps the opening quote, which the Replace call then strips. With no
                            // quotes, Substring throws and the name becomes empty.
                            int pos1 = aoiName.IndexOf("\"");
                            int pos2 = aoiName.IndexOf("\"", pos1 + 1);
                            aoiName = aoiName.Substring(pos1, pos2 - pos1);
                            aoiName = aoiName.Replace("\"", "");

                        }
                        catch (Exception)
                        {
                            aoiName = "";
                        }
                    }
                    else
                    {
                        return "";
                    }
                }
            }

            // A name found in a block that is not an add-on instruction definition is discarded.
            if (!validAoiFound)
                return "";

            return aoiName;
        }

        private List<string> GetRawListOfAOIMembers(string l5kSection)
        {
            // The search finds the "PARAMETERS" keyword, not the "END_PARAMETERS" keyword, because
            // SafeIndexOf returns the first match from the left.
            int begin = StringManipulation.SafeIndexOf(l5kSection, "PARAMETERS");
            int end = StringManipulation.SafeIndexOf(l5kSection, "END_PARAMETERS");

            // 10 is the length of "PARAMETERS", so the slice holds only the text between the two
            // keywords.
            string substring = l5kSection.Substring(begin + 10, end - (begin + 10));

            // Each ";" ends one parameter declaration, so this gives one raw string per parameter.
            return StringManipulation.SafeSplit(substring, ";").ToList();
        }
        // Function to build datatype list, takes list of strings containing datatype blocks
        private IList<Logix5000TagProvider.DataStructures.DataType> BuildDataTypeList(IList<string> dataTypeBlocks)
        {
            List<Logix5000TagProvider.DataStructures.DataType> dataTypes = new List<Logix5000TagProvider.DataStructures.DataType>();

            // Iterate through each datatype block and save values from the inside out.
            foreach (string dataTypeSection in dataTypeBlocks)
            {

                // Find where the datatype block starts and stops so we can split it up
                int begin = StringManipulation.SafeIndexOf(dataTypeSection, "(");
                // The first ")" outside quotes closes the type's attribute list; the members come
                // after it.
                int end = StringManipulation.SafeIndexOf(dataTypeSection, ")");
                // Get the Name of the datatype from the top part of the block, all the way up until the '('
                string name = dataTypeSection.Substring(0, begin);

                // Get the Attributes from the middle of the block.
                string attributes = dataTypeSection.Substring(begin + 1, end - begin - 1);

                // Get the datatype Members from the rest of the block.
                string members = dataTypeSection.Substring(end + 1, dataTypeSection.Length - end - 1);

                // Call the build datatype function on the top list to get the entire datatype
                dataTypes.Add(BuildDataType(name, attributes, members));
            }
            return dataTypes;
        }

        // Function to build a single datatype. Takes those 3 strings
        private Logix5000TagProvider.DataStructures.DataType BuildDataType(string name, string attributes, string members)
        {

            Logix5000TagProvider.DataStructures.DataType dataType = new Logix5000TagProvider.DataStructures.DataType();

            // These are the easiest because there is only 1 value for each

            dataType.Name = name.Trim();

            // Check if the Family type is a string of this specific format
            if (attributes.Contains("FamilyType := StringFamily"))
            {
                // Only the exact text "FamilyType := StringFamily" counts; other spacing is read
                // as NoFamily.
                dataType.FamilyType = "StringFamily";
            }
            else
            {
                // if it's not then it's none
                dataType.FamilyType = "NoFamily";
            }

            // split up the datatype members
            List<string> splittedMembers = StringManipulation.SafeSplit(members, ";").ToList();

            // Pass that splitted list to the builder of the members list
            dataType.MembersList = BuildMembersList(splittedMembers, dataType.Name, dataType.FamilyType);

            return dataType;
        }

        /// <summary>
        /// Parameters are written as name : type, so the name comes before the colon and the type
        /// after it, the reverse of data type members.
        /// </summary>
        private IList<Logix5000TagProvider.DataStructures.DataTypeMember> BuildParametersList(IList<string> splittedMembers, string dataTypeName, string familyType)
        {
            List<Logix5000TagProvider.DataStructures.DataTypeMember> dataTypeMembersList = new List<Logix5000TagProvider.DataStructures.DataTypeMember>();

            // iterate through each member, we need to remove the necessary parts of it and try to identify its type
            foreach (string member in splittedMembers)
            {
                // Strip

                string memberString = member;
                if (memberString.Contains('('))
                {
                    int begin = StringManipulation.SafeIndexOf(memberString, "(");
                    int end = StringManipulation.SafeIndexOf(memberString, ")");

                    string parameters = memberString.Substring(begin + 1, end - begin - 1);
                    // Hidden parameters are left out, so they never show up as members of the
                    // add-on instruction type.
                    if (parameters.Contains("Hidden := 1"))
                    {
                        continue;
                    }

                    // The attribute list is removed before splitting on ':', because the ":="
                    // inside it would add extra parts.
                    memberString = StringManipulation.RemoveAllBlocks(memberString, "(", ")");
                }

                string[] memberPartsList = memberString.Split(':');
                // Pieces without a colon, such as whitespace left after the last ';', are skipped.
                if (memberPartsList.Length < 2)
                {
                    continue;
                }

                dataTypeMembersList.Add(BuildMember(dataTypeName, memberPartsList[1], memberPartsList[0], familyType));
            }
            return dataTypeMembersList;
        }

        // Function to build a single datatype member
        private IList<Logix5000TagProvider.DataStructures.DataTypeMember> BuildMembersList(IList<string> splittedMembers, string dataTypeName, string familyType)
        {
            List<Logix5000TagProvider.DataStructures.DataTypeMember> dataTypeMembersList = new List<Logix5000TagProvider.DataStructures.DataTypeMember>();

            // iterate through each member, we need to remove the necessary parts of it and try to identify its type
            foreach (string member in splittedMembers)
            {
                // Strip

                string memberString = member;
                if (memberString.Contains('('))
                {
                    int begin = StringManipulation.SafeIndexOf(memberString, "(");
                    int end = StringManipulation.SafeIndexOf(memberString, ")");

                    string parameters = memberString.Substring(begin+1, end - begin-1);
                    // Hidden members are left out, so they never appear in the type's member list.
                    if (parameters.Contains("Hidden := 1"))
                    {
                        continue;
                    }

                    memberString = StringManipulation.RemoveAllBlocks(memberString, "(", ")");
                }


                // If the member contains a space, because some arrays dont have spaces
                // this will check for that case

                string[] memberPartsList = memberString.Split(' ');
                if (memberPartsList.Length < 2)
                {
                    continue;
                }

                // Only the first two space-separated parts are used, so any text after the name is
                // ignored.
                dataTypeMembersList.Add(BuildMember(dataTypeName,  memberPartsList[0], memberPartsList[1], familyType));
            }
            return dataTypeMembersList;
        }

        /// <summary>
        /// For a member such as "Data[82]", this gives Name "Data" and Size "82"; for a BIT member
        /// only BitName is set, and Name and Size are left unset.
        /// </summary>
        private DataStructures.DataTypeMember BuildMember(string dataTypeName, string type, string name, string familyType)
        {
            DataStructures.DataTypeMember dataTypeMember = new DataStructures.DataTypeMember();
            //Set the name and type no matter what
            dataTypeMember.DataTypeName = dataTypeName.Trim();
            dataTypeMember.Type = type.Trim(); 

            // BIT members are stored under BitName instead of Name.
            if (dataTypeMember.Type != "BIT")
            {
                // Normal case where we find the name from a pre defined L5k
                // Remove the size from the name and save it.

                /* strip the array size such as SINT[x] too */
                if (name.Contains("["))
                {
                    dataTypeMember.Name = name.Substring(0, name.IndexOf('[')).Trim();
                    int begin = name.IndexOf('[');
                    int end = name.IndexOf(']');
                    dataTypeMember.Size = name.Substring(begin + 1, end - begin - 1).Trim();
                }
                else
                {
                    dataTypeMember.Name = name.Trim();
                }
            }
            else
            {
                // BIT is the specical case
                dataTypeMember.BitName = name.Trim();
            }
            return dataTypeMember;
        }

        // Function to build program list, takes list of strings program blocks
        private IList<Logix5000TagProvider.DataStructures.Program> BuildProgramList(IList<string> programBlocks)
        {
            List<Logix5000TagProvider.DataStructures.Program> programList = new List<Logix5000TagProvider.DataStructures.Program>();

            // iterate through all program blocks
            foreach (string programSection in programBlocks)
            {
                // Get the name by splitting on the first ( and then taking the left string
                string programName = programSection.Substring(0, programSection.IndexOf('('));

                // blocks of tags are indentified the same way.
                IList<string> programTagBlocks = StringManipulation.GetAllBlocks(programSection, constTag, constTagEnd);

                // We only need the first tag block
                programList.Add(BuildProgram(programName, programTagBlocks.Count > 0 ? programTagBlocks[0] : ""));
            }
            return programList;
        }

        // Function to build a program
        private Logix5000TagProvider.DataStructures.Program BuildProgram(string name, string tagBlocks)
        {
            Logix5000TagProvider.DataStructures.Program program = new Logix5000TagProvider.DataStructures.Program();

            program.Name = name.Trim();
            // Build the Tags List from the tag block
            program.ProgramTags = BuildTagList(tagBlocks);
            return program;
        }

        // Function to build a tag list, takes string of tag block
        private IList<Logix5000TagProvider.DataStructures.TagClass> BuildTagList(string tagBlocks)
        {
            List<Logix5000TagProvider.DataStructures.TagClass> tagList = new List<Logix5000TagProvider.DataStructures.TagClass>();
            var splittedTags = StringManipulation.SafeSplit(tagBlocks, ";").ToList();

            foreach (var tag in splittedTags)
            {
                // Need to strip all ENCODED_USE_STATEMENTS

                string tagString = tag;
                // Each tag's attribute list is removed first, so the " OF " test and the word
                // split look only at the declaration itself.
                tagString = StringManipulation.RemoveAllBlocks(tagString, "(", ")");

                // check if this tag is an alias
                if (StringManipulation.SafeIndexOf(tagString, " OF ") != -1)
                {
                    tagList.Add(BuildAliasTagClass(tagString));
                }
                else
                {
                    tagList.Add(BuildTagClass(tagString));
                }
            }

            // clean the list to remove null entries
            tagList = (from item in tagList
                       where item != null
                       select item).ToList();

            return tagList;
        }

        // Function to build a single tag
        private Logix5000TagProvider.DataStructures.TagClass BuildTagClass(string tag)
        {
            //                                             Name              Type
            // Tags are formatted differently because TAG ContensFlow      BOOL,
            //                                             Number        INT[3],

            Logix5000TagProvider.DataStructures.TagClass tagClass = new Logix5000TagProvider.DataStructures.TagClass();

            // For "Number : INT[3]", the parts are "Number", ":" and "INT[3]", so the type is
            // always the third part.
            List<string> individualAttributes = tag.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            // Fewer than three parts, such as blank text after the last ';', gives null instead of
            // a tag.
            if (individualAttributes.Count < 3)
            {
                return null;
            }

            tagClass.Name = individualAttributes[0].Trim();

            // Again specicial case because some arrays don't have space '[' separators
            if (individualAttributes[2].Contains('[') && individualAttributes[2].Contains(']'))
            {
                tagClass.Type = individualAttributes[2].Substring(0, individualAttributes[2].IndexOf('[')).Trim();
                int begin = individualAttributes[2].IndexOf('[');
                int end = individualAttributes[2].IndexOf(']');
                tagClass.Size = individualAttributes[2].Substring(begin + 1, end - begin - 1);
            }
            else
            {
                tagClass.Type = individualAttributes[2].Trim();
            }
            return tagClass;
        }

        private Logix5000TagProvider.DataStructures.TagClass BuildAliasTagClass(string tag)
        {
            Logix5000TagProvider.DataStructures.TagClass tagClass = new Logix5000TagProvider.DataStructures.TagClass();

            // Only the first two parts are used, so text after a second " OF " is ignored.
            string[] tagParts = System.Text.RegularExpressions.Regex.Split(tag, " OF ");

            tagClass.Name = tagParts[0].Trim();
            tagClass.Alias = tagParts[1].Trim();

            return tagClass;
        }

        /// <summary>
        /// Collects the names of all StringFamily types; FixStringFamilyTag and
        /// FixStringFamilyDataTypeMember compare against these names exactly.
        /// </summary>
        private IList<string> BuildStringFamilyList(IList<Logix5000TagProvider.DataStructures.DataType> DataTypeList)
        {
            List<string> StringFamilyList = new List<string>();
            foreach (Logix5000TagProvider.DataStructures.DataType dataType in DataTypeList)
            {
                if (dataType.FamilyType == "StringFamily")
                {
                    StringFamilyList.Add(dataType.Name);
                }
            }
            return StringFamilyList;
        }

        // This is required because you can't actually see a String with a member STRING[x] 
        // if you blindly change its type to STRING then it appears as STRING[82] which is wrong.
        // So instead we detect those datatypes, save them to a list and remove them from the main datatype
        // list. This function gets called after those are removed and changes every member
        // whose type is one of those string datatypes to STRING.
        private void FixStringFamilyDataTypeMember(IList<string> StringFamilyList, ref IList<Logix5000TagProvider.DataStructures.DataTypeMember> DataTypeMembersList)
        {
            for (int i = 0; i < DataTypeMembersList.Count(); i++)
            {
                // Matching is exact and case-sensitive on the type name.
                if (StringFamilyList.Contains(DataTypeMembersList[i].Type))
                {
                    DataTypeMembersList[i].Type = "STRING";

                }
            }
        }

        private void FixStringFamilyTag(IList<string> StringFamilyList, ref IList<Logix5000TagProvider.DataStructures.TagClass> TagList)
        {
            for (int i = 0; i < TagList.Count(); i++)
            {
                if (StringFamilyList.Contains(TagList[i].Type))
                {
                    TagList[i].Type = "STRING";

                }
            }
        }
    }
}
