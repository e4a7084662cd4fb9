/*
 * Turns a Logix5000 L5K export into provider tags. GetTags builds the predefined-file path and
 * hands off to GetTagsFromFile, which reads the export, adds add-on instruction definitions to the
 * data type list, converts each type into a PLC.DataType registered in _providerTypes, and then
 * expands every controller tag and every program tag through its type. Alias tags have no type of
 * their own, so their type and size are resolved by walking the alias text against the controller
 * tag list and dataTypesByName. Each generated tag's CommUrl is rebuilt from an address and name
 * pair, program tags are then prefixed with their program scope, and structure members get a type
 * suffix last. The reader and both type dictionaries are reset and refilled on every
 * GetTagsFromFile call, and the alias helpers depend on that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TagSourceLibrary;
using TagSourceLibrary.Data;
using TagSourceLibrary.PLC;
using Logix5000TagProvider.FileReaders;
using Logix5000TagProvider.DataStructures;
using PLC = TagSourceLibrary.PLC;

namespace Logix5000TagProvider
{
    /// <summary>
    /// Overrides Config and GetTags of TagsSourceBase; the Structures dictionary, SourceName and
    /// StructureSeparator used below are inherited.
    /// </summary>
    public class TagsSource : TagsSourceBase
    {
        /// <summary>
        /// Created lazily by GetConfig from ConfigPath and SourceName, then reused.
        /// </summary>
        Logix5000Config _config;
        /// <summary>
        /// Maps trimmed type names to provider types; FillProviderTypes seeds it and
        /// ConvertDataType then adds or replaces an entry for each type read from the file, so
        /// GetTags can expand a tag by its type name.
        /// </summary>
        private Dictionary<string, PLC.DataType> _providerTypes  = new Dictionary<string, PLC.DataType>();
        /// <summary>
        /// Kept after reading so the alias resolvers can search the controller tag list.
        /// </summary>
        L5KReader l5kReader;
        /// <summary>
        /// File and add-on types keyed by exact name; a type name found here is treated as a
        /// structure throughout, anything else as a primitive.
        /// </summary>
        Dictionary<string, DataStructures.DataType> dataTypesByName = new Dictionary<string, DataStructures.DataType>();

        /// <summary>
        /// Fixed pieces used to build addresses; tagDivValue and tagAddValue are passed unchanged
        /// to CommURL.StringFromParams for every tag.
        /// </summary>
        private class Constants
        {
            public static int tagDivValue = 1;
            public static int tagAddValue = 0;
            public static string structureSeperator = ".";
            public static string commaString = ",";
            public static string arrayStartString = "[";
            public static string arrayEndString = "]";
        }

        /// <summary>
        /// Address and display name for one CommUrl; both start empty so a builder that sets
        /// neither still yields strings rather than null.
        /// </summary>
        private class AddressAndNameStruct
        {
            public string address;
            public string name;

            public AddressAndNameStruct()
            {
                this.address = "";
                this.name = "";
            }
        }

        /// <summary>
        /// Resolved type and size of an alias; the defaults mean unresolved and a null size means
        /// scalar, and GetTags only builds a typed tag if _providerTypes has an entry under the
        /// resolved type name.
        /// </summary>
        private class TypeAndSizeStruct
        {
            public string type;
            public string size;

            public TypeAndSizeStruct()
            {
                this.type = "UNSUPPORTED";
                this.size = null;
            }
        }

        public override ISourceConfig Config
        {
            get
            {
                // Locking on the instance keeps two callers from each creating a Logix5000Config
                // at the same time.
                lock (this)
                {
                    return GetConfig();
                }
            }
        }

        private Logix5000Config GetConfig()
        {
            return _config ?? (_config = new Logix5000Config(ConfigPath, SourceName));
        }

        /// <summary>
        /// Returns null rather than an empty array when no source file is configured; the
        /// predefined type file is expected in the application start-up folder.
        /// </summary>
        protected override Tag[] GetTags()
        {
            var config = GetConfig();
            if (config.FullPathSourceFile == null)
            {
                return null;
            }

            var predefinedFile = Application.StartupPath + "//logixpredefined.txt";
            List<Tag> tagList = GetTagsFromFile(config.FullPathSourceFile, predefinedFile);
            GC.Collect();
            return tagList.ToArray();
        }

        /// <summary>
        /// Order matters: every type must be registered in _providerTypes before any tag is
        /// expanded, and FixCommUrlForStructures runs once, after all tags, over whatever entries
        /// Structures then holds.
        /// </summary>
        internal List<Tag> GetTagsFromFile(string filePath, string predefinedFile)
        {
            List<Tag> tagList = new List<Tag>();
            // Clearing every cache first makes each call rebuild from scratch, so types from an
            // earlier file cannot carry over.
            Structures.Clear();
            _providerTypes.Clear();
            dataTypesByName.Clear();

            l5kReader = new L5KReader();
            l5kReader.ReadFile(filePath, predefinedFile);

            List<DataStructures.DataType> dataList = new List<DataStructures.DataType>(l5kReader.GetDataTypeList());

            AOItoDataType aoiTagReader = new AOItoDataType();
            // Add-on instruction definitions are read from the same file and treated like user
            // data types from here on.
            dataList.AddRange(aoiTagReader.ConvertAddOnToDataType(filePath));

            // ToDictionary throws if two types share a name, for example a user type and an add-on
            // instruction with the same name.
            dataTypesByName = dataList.ToDictionary(x => x.Name);
            TagTypeConverter.FillProviderTypes(_providerTypes, this);
            List<PLC.DataType> datatypeList = new List<PLC.DataType>();
            PLC.DataType newDataType;
            
            // Each file type replaces any seeded provider type with the same trimmed name.
            foreach(DataStructures.DataType oldDataType in dataList)
            {
                newDataType = ConvertDataType(oldDataType, dataTypesByName);
                datatypeList.Add(newDataType);
            }

            // Controller-scope tags get an empty program name, which skips the program prefix in
            // GetTags.
            foreach (var controllerTag in l5kReader.GetTagList())
            {
                tagList.AddRange(GetTags(controllerTag, dataList, ""));
            }
            foreach (var program in l5kReader.GetProgramList())
            {
                foreach (var programTag in program.ProgramTags)
                {
                    tagList.AddRange(GetTags(programTag, dataList, program.Name));
                }
            }

            FixCommUrlForStructures(Structures, dataTypesByName);
            return tagList;
        }

        /// <summary>
        /// Builds a structure type from its converted members and registers it under its trimmed
        /// name; an existing entry is removed first because Dictionary.Add throws on a duplicate
        /// key.
        /// </summary>
        private PLC.DataType ConvertDataType(DataStructures.DataType oldDataType, Dictionary<string, DataStructures.DataType> dataTypesByName)
        {
            PLC.DataType newDataType = new PLC.DataType(_providerTypes, "", "S_", SourceName, Structures);
            newDataType.Name = oldDataType.Name;
            newDataType.Type = TagType.Structure;
            newDataType.Members = new List<PLC.DataTypeMember>();
            foreach (var oldMember in oldDataType.MembersList)
            {
                newDataType.Members.Add(ConvertDataTypeMember(oldMember, dataTypesByName));
            }

            if (_providerTypes.ContainsKey(newDataType.Name.Trim()))
            {
                _providerTypes.Remove(newDataType.Name.Trim());
            }
            _providerTypes.Add(newDataType.Name.Trim(), newDataType);

            return newDataType;
        }

        /// <summary>
        /// The member name falls back to BitName for bit members that carry no Name.
        /// </summary>
        private PLC.DataTypeMember ConvertDataTypeMember(DataStructures.DataTypeMember oldMember, Dictionary<string, DataStructures.DataType> dataTypesByName)
        {
            PLC.DataTypeMember newMember = new PLC.DataTypeMember();
            if(oldMember.Name != null)
            {
                newMember.Name = oldMember.Name;
            }
            else
            {
                newMember.Name = oldMember.BitName;
            }

            int size;
            if(oldMember.Size != null)
            {
                // A size becomes a single dimension, e.g. Size "8" gives Dimensions {8};
                // Int32.Parse throws on non-numeric size text.
                size = Int32.Parse(oldMember.Size);
                newMember.Dimensions = new int[] { size };
            }
            else
            {
                newMember.Dimensions = null;
            }

            PLC.DataType type = new PLC.DataType(_providerTypes, "", "S_", SourceName, Structures);
            type.Name = oldMember.Type;
            // A member is a structure when its type names a known data type, Boolean for BIT, and
            // otherwise whatever FromIECType maps the name to.
            if (IsTypeStruct(oldMember.Type, dataTypesByName))
            {
                type.Type = TagType.Structure;
            }
            else if(oldMember.Type == "BIT")
            {
                type.Type = TagType.Boolean;
            }
            else
            {
                type.Type = TagTypeConverter.FromIECType(oldMember.Type);
            }
            newMember.Type = type;
            return newMember;
        }

        private bool IsTypeStruct(string type, Dictionary<string, DataStructures.DataType> dataTypesByName)
        {
            return dataTypesByName.ContainsKey(type);
        }

        /// <summary>
        /// Expands one tag into provider tags. A tag with no Type is an alias, and its resolved
        /// type and size are written back onto controllerTag itself. An unknown type name yields a
        /// single Unsupported tag.
        /// </summary>
        private List<Tag> GetTags(DataStructures.TagClass controllerTag, List<DataStructures.DataType> datatypes, string programName)
        {
            var tags = new List<Tag>();
            
            if (controllerTag.Type == null)
            {
                TypeAndSizeStruct typeAndSize = FindTagTypeAndSizeFromAlias(controllerTag);
                controllerTag.Type = typeAndSize.type;
                controllerTag.Size = typeAndSize.size;
            }
            PLC.DataType datatype;
            if (_providerTypes.TryGetValue(controllerTag.Type, out datatype))
            {
                // Size holds comma-separated dimensions: "10,5" becomes {10,5} and expands as a
                // 2-D array, while null or a leading 0 expands a scalar;
                // FindTagTypeAndSizeFromAlias sets "0" for aliases that had a bracket.
                if (controllerTag.Size != null && Int32.Parse(controllerTag.Size.Split(',')[0]) != 0)
                {
                    var sizeStringArray = controllerTag.Size.Split(',').ToList();
                    var sizeIntArray = sizeStringArray.Select(s => Int32.Parse(s)).ToList();
                    datatype.GetTags(tags, controllerTag.Name, sizeIntArray.ToArray());
                }
                else
                {
                    datatype.GetTags(tags, controllerTag.Name, null);
                }
            }
            else
            {
               tags.Add(new Tag(controllerTag.Name, controllerTag.Name, controllerTag.Name, TagType.Unsupported, 0, "", null));
            }

            // CommUrls are rebuilt before the program prefix is added, since FixCommUrlForProgram
            // searches for the tag name inside the finished CommUrl.
            FixCommUrlForTagType(tags, dataTypesByName, controllerTag);

            if(programName != "")
            {
                FixCommUrlForProgram(tags, programName);
            }

            return tags;
        }

        /// <summary>
        /// Appends each member's data type to its CommUrl, matching OriginalName against the
        /// member's Name or BitName; BIT members get BOOL. Only structures whose trimmed key names
        /// a file or add-on type are touched. A member with no match gets a lone comma, because the
        /// looked-up type is null.
        /// </summary>
        private void FixCommUrlForStructures(Dictionary<string, TagSourceLibrary.Data.Structure> structures, Dictionary<string, DataStructures.DataType> dataTypesByName)
        {
            DataStructures.DataType dtype;
            string type;
            foreach(KeyValuePair<string, TagSourceLibrary.Data.Structure> pair in structures)
            {
                if (dataTypesByName.TryGetValue(pair.Key.Trim(), out dtype))
                {
                    foreach (var member in pair.Value.Members)
                    {
                        type = (from dtm in dtype.MembersList where dtm.Name == member.OriginalName || dtm.BitName == member.OriginalName select dtm.Type).FirstOrDefault();
                        if (type != "BIT")
                        {
                            type = "," + type;
                        }
                        else
                        {
                            type = ",BOOL";
                        }
                        // Inserting at Length appends the suffix to the end.
                        member.CommUrl = member.CommUrl.Insert(member.CommUrl.Length, type);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves an alias's type and size. An alias containing '[' is passed through
        /// RemoveAllBlocks with the bracket delimiters, the alias field keeps that edited text, and
        /// the size is forced to "0" so GetTags expands it as a scalar. Aliases with a dot take the
        /// member or bit path, the rest are looked up as whole tags.
        /// </summary>
        private TypeAndSizeStruct FindTagTypeAndSizeFromAlias(DataStructures.TagClass tagAlias)
        {
            TypeAndSizeStruct newTypeSize = new TypeAndSizeStruct();
            bool isArrayElementTag = false;

            if (tagAlias.Alias.Contains('['))
            {
                tagAlias.Alias = StringManipulation.RemoveAllBlocks(tagAlias.Alias, "[", "]");
                isArrayElementTag = true;
            }
            if (!tagAlias.Alias.Contains('.'))
            {
                newTypeSize = FindTypeAndSizeForTagOrAlias(tagAlias.Alias);
            }
            else
            {
                newTypeSize = FindTypeAndSizeForBitOrMember(tagAlias.Alias);
            }
            if (isArrayElementTag)
            {
                newTypeSize.size = "0";
            }

            return newTypeSize;
        }

        /// <summary>
        /// Looks the alias up among controller-scope tags only, comparing trimmed names. If the
        /// target is itself an alias, the chain is followed recursively and that result replaces
        /// any type already copied. If nothing matches, the default unresolved result is returned.
        /// </summary>
        private TypeAndSizeStruct FindTypeAndSizeForTagOrAlias(string alias)
        {
            TypeAndSizeStruct newTypeSize = new TypeAndSizeStruct();

            DataStructures.TagClass aliasee = (from n in l5kReader.GetTagList() where n.Name.Trim() == alias select n).FirstOrDefault();

            if (aliasee != null)
            {
                if (aliasee.Type != null)
                {
                    newTypeSize.type = aliasee.Type;
                    newTypeSize.size = aliasee.Size;
                }
                if (aliasee.Alias != null)
                {
                    newTypeSize = FindTagTypeAndSizeFromAlias(aliasee);
                }
            }
            return newTypeSize;
        }

        /// <summary>
        /// A numeric last segment marks a bit reference, e.g. "Status.5" resolves to BOOL with a
        /// null size; otherwise the dotted path is walked through member definitions.
        /// </summary>
        private TypeAndSizeStruct FindTypeAndSizeForBitOrMember(string alias)
        {
            TypeAndSizeStruct newTypeSize = new TypeAndSizeStruct();
            List<String> parts = alias.Split('.').ToList();
            int bitIndex;
            if (Int32.TryParse(parts[parts.Count - 1], out bitIndex))
            {
                newTypeSize.type = "BOOL";
                //is bit
            }
            else
            {
                //search for member
                newTypeSize = SearchForMemberTypeAndSize(parts);
            }
            return newTypeSize;
        }

        /// <summary>
        /// Walks the dotted path from the controller tag named by the first segment. Each pass
        /// looks for a member named parts[0] in the current type and then drops that segment, so
        /// the first pass compares the tag's own name. Trace for "Pump1.Speed" with Pump1 of type
        /// PUMP holding REAL member Speed: pass 1 finds no member Pump1 and drops it, pass 2
        /// matches Speed giving REAL, and the list is empty. Reaching a type not in dataTypesByName
        /// while segments remain, e.g. "Pump1.Speed.X", gives UNSUPPORTED.
        /// </summary>
        private TypeAndSizeStruct SearchForMemberTypeAndSize(List<string> parts)
        {
            TypeAndSizeStruct newTypeSize = new TypeAndSizeStruct();
            DataStructures.TagClass firstPart = (from n in l5kReader.GetTagList() where n.Name.Trim() == parts[0] select n).FirstOrDefault();

            if(firstPart != null)
            {
                newTypeSize.type = firstPart.Type;
                DataStructures.DataType dt;
                bool complete = false;

                do
                {
                    if (dataTypesByName.TryGetValue(newTypeSize.type, out dt))
                    {
                        foreach (DataStructures.DataTypeMember member in dt.MembersList)
                        {
                            if (member.Name == parts[0] || member.BitName == parts[0])
                            {
                                newTypeSize.type = member.Type;
                                newTypeSize.size = member.Size;
                            }
                        }
                        parts.RemoveAt(0);
                        if (parts.Count == 0)
                        {
                            complete = true;
                        }
                    }
                    else
                    {
                        newTypeSize.type = "UNSUPPORTED";
                        complete = true;
                    }
                } while (complete == false);
            }

            return newTypeSize;
        }

        /// <summary>
        /// Places a program-scope tag under its program: "PROGRAM:&lt;program&gt;." is inserted in
        /// the CommUrl before the first occurrence of the tag's leading name segment, and the
        /// program name prefixes BrowseName, SourceName and TargetName. E.g. program Main and
        /// SourceName "Count" give "Main/" on BrowseName and "Main.Count" as SourceName. Tags whose
        /// leading segment is not found are left unchanged.
        /// </summary>
        private void FixCommUrlForProgram(List<Tag> tags, string programName)
        {
            string toEditCommUrl;
            string toEditBrowseName;
            string toEditSourceName;
            int index = 0;
            foreach(Tag tag in tags)
            {
                if(tag.SourceName != null)
                {
                    toEditCommUrl = "PROGRAM:" + programName + ".";
                    toEditBrowseName = programName + "/";
                    toEditSourceName = programName + ".";
                    index = tag.CommUrl.IndexOf(tag.SourceName.Split('.').First());
                    if (index != -1)
                    {
                        tag.CommUrl = tag.CommUrl.Insert(index, toEditCommUrl);
                        tag.BrowseName = tag.BrowseName.Insert(0, toEditBrowseName);
                        tag.SourceName = tag.SourceName.Insert(0, toEditSourceName);
                        tag.TargetName = tag.TargetName.Insert(0, toEditSourceName);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds each generated tag's CommUrl from an address and name pair chosen by shape: a
        /// non-structure tag without a dot is primitive, a non-structure tag with a dot is a member
        /// reached through structures, and a structure tag gets a member template. Tags with a null
        /// SourceName keep their CommUrl.
        /// </summary>
        private void FixCommUrlForTagType(List<Tag> tags, Dictionary<string, DataStructures.DataType> dataTypesByName, DataStructures.TagClass controllerTag)
        {
            AddressAndNameStruct addressAndName = new AddressAndNameStruct();
            foreach (Tag tag in tags)
            {
                if (tag.SourceName != null)
                {
                    if (tag.Type != TagType.Structure)
                    {
                        if (!tag.SourceName.Contains('.'))
                        {
                            addressAndName = BuildCommUrlForPrimitiveTag(tag, controllerTag);
                        }
                        else
                        {
                            addressAndName = BuildCommUrlForStructureAsFolder(tag, controllerTag);
                        }
                    }
                    else
                    {
                        //created a structure
                        addressAndName = BuildCommUrlForStructureTag(tag);
                    }
                    tag.CommUrl = TagSourceLibrary.Data.CommURL.StringFromParams(SourceName, addressAndName.address, Constants.tagDivValue, Constants.tagAddValue, TagSourceLibrary.Data.CommURL.Action.NoAction, TagSourceLibrary.Data.CommURL.Scan.Normal, addressAndName.name);
                }
            }
        }

        /// <summary>
        /// A scalar address is name plus type, e.g. tag Counter of DINT gives "Counter,DINT", with
        /// BIT written as BOOL. The type comes from the top-level tag, which fits tags without
        /// members; a nonzero Size goes to the array builder.
        /// </summary>
        private AddressAndNameStruct BuildCommUrlForPrimitiveTag(Tag tag, DataStructures.TagClass controllerTag)
        {
            AddressAndNameStruct addressAndName = new AddressAndNameStruct();
            if (tag.Size == 0)
            {
                if (controllerTag.Type != "BIT")
                {
                    addressAndName.address = tag.SourceName + Constants.commaString + controllerTag.Type;
                }
                else
                {
                    addressAndName.address = tag.SourceName + Constants.commaString + "BOOL";
                }
                addressAndName.name = tag.SourceName;
            }
            else
            {
                addressAndName = BuildCommUrlForPrimitiveArrayTag(tag, controllerTag);
            }
            return addressAndName;
        }

        /// <summary>
        /// Strips indices from each dotted segment so the segments can be matched to member names,
        /// then resolves the leaf type starting from the top-level tag's type.
        /// </summary>
        private AddressAndNameStruct BuildCommUrlForStructureAsFolder(Tag tag, DataStructures.TagClass controllerTag)
        {
            var tagParts = tag.SourceName.Split('.').ToList();
            RemoveSquareBrackets(tagParts);
            return BuildAddressAndName(tag, tagParts, controllerTag.Type);
        }

        /// <summary>
        /// Cuts each segment at its first '[', e.g. "Arr[3]" becomes "Arr"; segments without a
        /// bracket stay as they are. The list is edited in place.
        /// </summary>
        private void RemoveSquareBrackets(List<string> stringList)
        {
            for(int i= 0; i < stringList.Count; i++)
            {
                if (stringList[i].IndexOf('[') != -1)
                {
                    stringList[i] = stringList[i].Substring(0, stringList[i].IndexOf('['));
                }
            }
        }

        /// <summary>
        /// Follows member types until one is not a known data type, which is taken as the leaf.
        /// Each pass drops the segment just resolved and looks for a member named by the next one.
        /// Trace for "Pump1.Speed" with Pump1 of PUMP: PUMP is known, drop "Pump1", Speed matches
        /// REAL; REAL is unknown, so the address is "Pump1.Speed,REAL". Every '?' in the source
        /// name becomes %%i%% in both address and name.
        /// </summary>
        private AddressAndNameStruct BuildAddressAndName(Tag tag, List<string> tagParts, string tagType)
        {
            AddressAndNameStruct addressAndName = new AddressAndNameStruct();
            DataStructures.DataType dtype;
            bool complete = false;
            do
            {
                if (dataTypesByName.TryGetValue(tagType, out dtype))
                {
                    tagParts.RemoveAt(0);
                    foreach (DataStructures.DataTypeMember member in dtype.MembersList)
                    {
                        if (member.Name == tagParts[0] || member.BitName == tagParts[0])
                        {
                            tagType = member.Type;
                        }
                    }
                }
                else
                {
                    complete = true;
                    addressAndName.name = tag.SourceName.Replace("?", "%%i%%");
                    if (tagType != "BIT")
                    {
                        addressAndName.address = tag.SourceName.Replace("?", "%%i%%") + Constants.commaString + tagType;
                    }
                    else
                    {
                        addressAndName.address = tag.SourceName.Replace("?", "%%i%%") + Constants.commaString + "BOOL";
                    }
                }
            } while (complete == false);
            return addressAndName;
        }

        /// <summary>
        /// Structure tags get templates rather than final addresses: a scalar gives
        /// "&lt;name&gt;.%%mcurl%%" and "&lt;name&gt;.%%m%%", and an array adds "[%%i%%]" before
        /// the separator. The placeholder tokens are written as they are.
        /// </summary>
        private AddressAndNameStruct BuildCommUrlForStructureTag(Tag tag)
        {
            AddressAndNameStruct addressAndName = new AddressAndNameStruct();
            if (tag.Size == 0)
            {
                addressAndName.address = tag.SourceName.Replace("?", "%%i%%") + Constants.structureSeperator + "%%mcurl%%";
                addressAndName.name = tag.SourceName.Replace("?", "%%i%%") + Constants.structureSeperator + "%%m%%";
            }
            else
            {
                addressAndName.address = tag.SourceName.Replace("?", "%%i%%") + Constants.arrayStartString + "%%i%%" + Constants.arrayEndString + Constants.structureSeperator + "%%mcurl%%";
                // The array name uses the inherited StructureSeparator, while the address uses
                // Constants.structureSeperator.
                addressAndName.name = tag.SourceName.Replace("?", "%%i%%") + Constants.arrayStartString + "%%i%%" + Constants.arrayEndString + StructureSeparator + "%%m%%";
            }
            return addressAndName;
        }

        /// <summary>
        /// A source name without '[' gets an index placeholder appended, e.g. Values of REAL gives
        /// address "Values[%%i%%],REAL" and name "Values[%%i%%]"; a name that already has brackets
        /// only has each '?' replaced by %%i%%.
        /// </summary>
        private AddressAndNameStruct BuildCommUrlForPrimitiveArrayTag(Tag tag, DataStructures.TagClass controllerTag)
        {
            AddressAndNameStruct addressAndName = new AddressAndNameStruct();

            if(!tag.SourceName.Contains('['))
            {
                addressAndName.address = tag.SourceName + Constants.arrayStartString + "%%i%%" + Constants.arrayEndString + Constants.commaString + controllerTag.Type;
                addressAndName.name = tag.SourceName + Constants.arrayStartString + "%%i%%" + Constants.arrayEndString;
            }
            else
            {
                addressAndName.address = tag.SourceName.Replace("?", "%%i%%") + Constants.commaString + controllerTag.Type;
                addressAndName.name = tag.SourceName.Replace("?", "%%i%%");
            }

            return addressAndName;
        }
    }
}
