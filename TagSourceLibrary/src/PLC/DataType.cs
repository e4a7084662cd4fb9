/*
 * Expands a PLC data type into a flat list of Tag records, one per addressable value, array or
 * structure element, each with a raw SourceName, sanitized TargetName and BrowseName, a Size and a
 * CommUrl built by CommURL.StringFromParams. GetTags is the entry point: it records structure
 * layouts in the shared structures dictionary, then walks Members, recursing through the shared
 * type registry for nested structures and arrays. Array indexes become numbered placeholders from
 * PlaceHolders.GetArrayIndex, counted by an arrayIndexCount that helpers return to their callers.
 * In several paths the last dimension is written as "?" in source names or "%%i%%" in URLs, with
 * its length kept in Size. Every method catches any exception and rethrows a new Exception naming
 * itself, with the original as InnerException, so a deep failure surfaces as a chain of these
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TagSourceLibrary.Data;

namespace TagSourceLibrary.PLC
{
    /// <summary>
    /// One instance describes one data type through Type, Members and Name. Instances refer to each
    /// other only by type name, through the shared _types dictionary. When a name is missing from
    /// that dictionary, the branch either ends quietly or the tag is marked Unsupported.
    /// </summary>
    public class DataType
    {
        /// <summary>
        /// Registry of known data types keyed by type name, passed in by the caller. Every
        /// member-type lookup, isChildStruct, isChildCOntainsArray and isChildContainsStruct read
        /// it, and AddStructures iterates it.
        /// </summary>
        Dictionary<string, DataType> _types = null;

        /// <summary>
        /// Prepended to the address argument of every CommURL.StringFromParams call; the display
        /// argument always gets the bare path.
        /// </summary>
        string _addressPrefix = "";
        /// <summary>
        /// Prepended by GetSanitizedTagName when a sanitized name does not start with a letter, for
        /// example a segment such as "1Motor".
        /// </summary>
        string _sanitizationPrefix = "";
        /// <summary>
        /// Passed as the first argument to every CommURL.StringFromParams call made here.
        /// </summary>
        string _device = "";
        /// <summary>
        /// Output dictionary of structure layouts keyed by structure type name. AddStructures only
        /// adds keys that are absent, so a layout recorded earlier is kept.
        /// </summary>
        Dictionary<string, TagSourceLibrary.Data.Structure> _structures = null;

        /// <summary>
        /// Keeps the dictionary references exactly as given, so layouts that AddStructures adds to
        /// Structures are seen by the caller through the same dictionary. Type, Members and Name
        /// are set afterwards through the properties.
        /// </summary>
        public DataType(Dictionary<string, DataType> providerTypes, string addressPrefix, string sanitizationPrefix, string device, Dictionary<string, TagSourceLibrary.Data.Structure> Structures)
        {
            _types = providerTypes;
            _addressPrefix = addressPrefix;
            _sanitizationPrefix = sanitizationPrefix;
            _device = device;
            _structures = Structures;
        }

        /// <summary>
        /// Unsupported makes GetTags emit one plain tag. Structure marks a type whose Name is
        /// copied into StructureName on the tags built from it.
        /// </summary>
        public TagSourceLibrary.Data.TagType Type { get; set; }

        /// <summary>
        /// Null for a type without members. Most branches treat null as a leaf and emit one tag for
        /// the whole value or array.
        /// </summary>
        public List<DataTypeMember> Members { get; set; }

        /// <summary>
        /// Used as the key in _structures and as StructureName on tags built from this type.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Entry point, also reached from GetSubTags for a nested structure member, on that
        /// member's own DataType. name is the full dotted source path so far. dimensions is null
        /// for a scalar; otherwise it holds the array bounds, and its last entry is used as the
        /// element count. Results are appended to tags and nothing is returned.
        /// </summary>
        public void GetTags(List<TagSourceLibrary.Data.Tag> tags, string name, int[] dimensions)
        {
            try
            {
                // An unsupported type still produces a tag: a single one with Size 0. It is
                // emitted before any structure bookkeeping is done.
                if (Type == TagSourceLibrary.Data.TagType.Unsupported)
                {
                    AddTag(tags, name, 0, Type, GetSanitizedTag(name));
                    return;
                }
                // Layouts are recorded on the first call, when the list is still empty, and on
                // every call for a structure type. AddStructures walks the whole registry and
                // skips keys already present, so a repeat pass only adds types registered since
                // the previous one.
                if ((tags.Count == 0) || (tags.Count > 0 && Type == TagSourceLibrary.Data.TagType.Structure))
                {
                    AddStructures();
                }
                // The array path reads dimensions[Length - 1], so a non-null dimensions array
                // needs at least one entry.
                if (dimensions == null)
                {
                    AddTags(tags, name);
                }
                else
                {
                    AddTags(tags, name, dimensions);
                }
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::GetTags", ex); }
        }

        /// <summary>
        /// Scalar expansion. A type with no array member and no member typed as a structure
        /// registered in _types becomes one tag for the whole value, with Size 0. Otherwise every
        /// member is expanded on its own through GetSubTags, and the container itself gets no tag.
        /// </summary>
        private void AddTags(List<TagSourceLibrary.Data.Tag> tags, string name)
        {
            try
            {
                // Stays 0 on this path. GetSubTags hands it to AddTag for scalar members, which
                // gives them Size 0 and a URL without the %%i%% index.
                int arraySize = 0;
                if (Members != null)
                {
                    // Both checks look only one level deep. A member typed as a registered
                    // structure, or any member with Dimensions, sends the type to member-wise
                    // expansion.
                    if (!isChildStruct(Members) && !isChildArray(Members))
                    {
                        string sanitizedTargetName = GetSanitizedTag(name);
                        AddTag(tags, name, arraySize, this.Type, sanitizedTargetName);
                    }
                    else
                    {
                        foreach (DataTypeMember dataTypeMember in Members)
                        {
                            GetSubTags(tags, name, dataTypeMember, arraySize);
                        }
                    }
                }
                else
                {
                    // A memberless type is sanitized with GetSanitizedTagName directly, so every
                    // dot in the path is replaced by "_". For example "Line1.Speed" gives
                    // "Line1_Speed". GetSanitizedTag would instead split the path on dots and
                    // rejoin the parts.
                    AddTag(tags, name, arraySize, this.Type, GetSanitizedTagName(name));
                }
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::AddTags", ex); }
        }

        /// <summary>
        /// For every registered structure type with members, builds a Structure. It maps each
        /// non-structure member's sanitized name to a Member built from that sanitized name, passed
        /// in three positions, and the member's TagType. Structure-typed members are left out of
        /// the layout. The layout is stored under the type's Name unless _structures already holds
        /// that key, and nothing happens when either dictionary is null.
        /// </summary>
        private void AddStructures()
        {
            try
            {
                if (_structures != null && _types != null)
                {
                    foreach (KeyValuePair<string, DataType> dt in _types)
                    {
                        // A Structure object is created for every registry entry, but it is only
                        // stored for structure types that have members.
                        TagSourceLibrary.Data.Structure structure = new TagSourceLibrary.Data.Structure();
                        if (dt.Value.Type == TagSourceLibrary.Data.TagType.Structure && dt.Value.Members != null)
                        {
                            foreach (DataTypeMember dtm in dt.Value.Members)
                            {
                                if (dtm.Type.Type != TagSourceLibrary.Data.TagType.Structure && !structure.ContainsKey(dtm.Name))
                                {
                                    structure.Add(GetSanitizedTag(dtm.Name), new Member(GetSanitizedTag(dtm.Name), GetSanitizedTag(dtm.Name), dtm.Type.Type, GetSanitizedTag(dtm.Name)));
                                }
                            }
                            if (!_structures.ContainsKey(dt.Value.Name))
                                _structures.Add(dt.Value.Name, structure);
                        }
                    }
                }
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::AddStructures", ex); }
        }

        /// <summary>
        /// Expands one member of this type under the parent path name. A structure member recurses
        /// into its own type's GetTags, and an unregistered structure type is skipped without a
        /// tag. A scalar member becomes one flat tag through AddTag. An array member becomes one
        /// tag from GetTag, whose URL is wrapped here.
        /// </summary>
        private void GetSubTags(List<TagSourceLibrary.Data.Tag> tags, string name, DataTypeMember dataTypeMember, int arraySize)
        {
            try
            {
                if (dataTypeMember.Type.Type == TagSourceLibrary.Data.TagType.Structure)
                {
                    DataType dataTypeObject = null;
                    if (!_types.TryGetValue(dataTypeMember.Type.Name, out dataTypeObject)) { return; }
                    // The recursion runs on the member's DataType, so inside that call Type,
                    // Members and Name belong to the member type. For example, member Drive of
                    // type MotorT under "Line1" continues as MotorT.GetTags(tags, "Line1.Drive",
                    // member dimensions).
                    dataTypeObject.GetTags(tags, name + Constants.structureSeperator + dataTypeMember.Name, dataTypeMember.Dimensions);
                }
                else if (dataTypeMember.Dimensions == null)
                {
                    // The target joins the sanitized parent and the sanitized member with "."
                    // explicitly. The full dotted path is not sanitized as a whole, so this
                    // separator stays "." even where GetSanitizedTag would have used "_".
                    string sanitizedTargetName = GetSanitizedTag(name);
                    AddTag(tags, name + Constants.structureSeperator + dataTypeMember.Name, arraySize, dataTypeMember.Type.Type, sanitizedTargetName + Constants.structureSeperator + GetSanitizedTag(dataTypeMember.Name));
                }
                else
                {
                    // GetTag stamps this type's Type on the tag, and this type's Name when this
                    // type is a structure. The next lines replace Type with the member's TagType
                    // and clear StructureName for a non-structure member.
                    Tag t = GetTag(name + Constants.structureSeperator + dataTypeMember.Name, dataTypeMember.Dimensions, "");
                    if (t != null)
                    {
                        t.Type = dataTypeMember.Type.Type;
                        if (t.Type != TagType.Structure) { t.StructureName = null;}
                        if (t.Type == TagType.Structure)
                        {
			    t.CommUrl = CommURL.StringFromParams(_device, _addressPrefix + t.CommUrl + Constants.structureSeperator + "%%mcurl%%", Constants.tagDivValue, Constants.tagAddValue, CommURL.Action.ReadWrite, CommURL.Scan.Auto, t.CommUrl + Constants.structureSeperator + "%%m%%");
                        }
                        else
                        {
			    // The address argument gets _addressPrefix and the display argument is the bare
			    // path. The divisor and addend constants and the ReadWrite and Auto options are
			    // the same in every URL built here.
			    t.CommUrl = CommURL.StringFromParams(_device, _addressPrefix + t.CommUrl, Constants.tagDivValue, Constants.tagAddValue, CommURL.Action.ReadWrite, CommURL.Scan.Auto, t.CommUrl);
                        }
                        tags.Add(t);
                    }
                }
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::GetSubTags", ex); }
        }

        /// <summary>
        /// Array entry. Forwards this type's own Members as the member list for the four-argument
        /// overload.
        /// </summary>
        private void AddTags(List<TagSourceLibrary.Data.Tag> tags, string name, int[] dimensions)
        {
            try
            {
                List<DataTypeMember> members = this.Members;
                AddTags(tags, name, dimensions, members);
            }
            catch (Exception ex) { throw new Exception("Exception in DataType:: AddTags", ex); }
        }

        /// <summary>
        /// Splits arrays by rank. A multi-dimensional array becomes one tag when its members are
        /// leaves, or is expanded member by member through the five-argument overload, with
        /// arraySize set to the last dimension. A one-dimensional array goes to AddTag, which makes
        /// its own split.
        /// </summary>
        private void AddTags(List<TagSourceLibrary.Data.Tag> tags, string name, int[] dimensions, List<DataTypeMember> tagMembers)
        {
            try
            {
                int arraySize = 0;
                if (dimensions.Length > 1)
                {
                    // The last dimension is the element count of the innermost index. For example,
                    // dimensions [2,3,4] give arraySize 4, and the two outer indexes become
                    // placeholders in GetTag.
                    arraySize = dimensions[dimensions.Length - 1];
                    // Members is tested on this type while the child checks use tagMembers. The
                    // only caller passes Members as tagMembers.
                    if (Members != null)
                    {
                        if (isChildStruct(tagMembers) || isChildArray(tagMembers))
                        {
                            AddTags(tags, name, dimensions, tagMembers, arraySize);
                        }
                        else
                        {
                            // Example with name "A" and dimensions [2,3,4], writing Pn for
                            // PlaceHolders.GetArrayIndex(n). GetTag yields SourceName
                            // "A[P0,P1,?]", BrowseName "A[2,3]", URL "A[P0,P1,%%i%%]" and Size 4.
                            // The URL is then wrapped below.
                            Tag t = GetTag(name, dimensions, "");
                            if (t.Type == TagType.Structure)
                            {
                                // A structure URL gets ".%%mcurl%%" after the address and ".%%m%%"
                                // after the display path, which leaves a member slot after the
                                // element path. A plain value gets no suffix.
                                t.CommUrl = CommURL.StringFromParams(_device, _addressPrefix + t.CommUrl + Constants.structureSeperator + "%%mcurl%%", Constants.tagDivValue, Constants.tagAddValue, CommURL.Action.ReadWrite, CommURL.Scan.Auto, t.CommUrl + Constants.structureSeperator + "%%m%%");
                            }
                            else
                            {
			        t.CommUrl = CommURL.StringFromParams(_device, _addressPrefix + t.CommUrl, Constants.tagDivValue, Constants.tagAddValue, CommURL.Action.ReadWrite, CommURL.Scan.Auto, t.CommUrl);
                            }
                            tags.Add(t);
                        }
                    }
                    else
                    {
                        // With no Members the element type is a leaf, and the whole array becomes
                        // one tag.
                        Tag t = GetTag(name, dimensions, "");
                        if (dimensions.Length > 1)
                        {
			    t.CommUrl = CommURL.StringFromParams(_device, _addressPrefix + t.CommUrl, Constants.tagDivValue, Constants.tagAddValue, CommURL.Action.ReadWrite, CommURL.Scan.Auto, t.CommUrl);
                        }
                        tags.Add(t);
                    }
                }
                else
                {
                    AddTag(tags, name, dimensions, tagMembers);
                }
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::AddTags", ex); }
        }

        /// <summary>
        /// Rank-1 arrays. A leaf element type becomes one tag whose Size is the element count and
        /// whose URL carries "[%%i%%]". For example "Buf" with dimensions [10] gives SourceName
        /// "Buf", Size 10 and address _addressPrefix + "Buf[%%i%%]". Element types with structure
        /// or array members go on to member-wise expansion.
        /// </summary>
        private void AddTag(List<TagSourceLibrary.Data.Tag> tags, string name, int[] dimensions, List<DataTypeMember> tagMembers)
        {
            try
            {
                int arraySize = dimensions[dimensions.Length - 1];
                string arrayTagName = name;
                if (Members != null)
                {
                    if (!isChildStruct(Members) && !isChildArray(Members))
                    {
                        string sanitizedTargetName = GetSanitizedTag(arrayTagName);
                        AddTag(tags, arrayTagName, arraySize, this.Type, sanitizedTargetName);
                    }
                    else
                    {
                        // The overload called here checks the same condition on Members again
                        // before it expands anything.
                        AddTags(tags, name, arraySize, dimensions, tagMembers);
                    }
                }
                else
                {
                    string sanitizedTargetName = GetSanitizedTag(arrayTagName);
                    AddTag(tags, arrayTagName, arraySize, this.Type, sanitizedTargetName);
                }
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::AddTag", ex); }
        }

        /// <summary>
        /// Forwards to the per-member expansion only when this type's Members contain a registered
        /// structure or an array. Otherwise nothing is added.
        /// </summary>
        private void AddTags(List<TagSourceLibrary.Data.Tag> tags, string name, int arraySize, int[] dimensions, List<DataTypeMember> tagMembers)
        {
            try
            {
                if (isChildArray(Members) || isChildStruct(Members))
                {
                    AddTags(tags, name, dimensions, tagMembers, arraySize);
                }
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::AddTags", ex); }
        }

        /// <summary>
        /// Emits one tag per member of an array element type, with name as the array path. A scalar
        /// structure member goes through AddTag, which may recurse further. Structure arrays and
        /// value arrays go through GetTag(tags, name, mem, ...) with no reference tag. A scalar
        /// value member reuses the array tag from GetTag(name, dimensions, ""), with ".member"
        /// appended to its names and to both URL arguments.
        /// </summary>
        private void AddTags(List<TagSourceLibrary.Data.Tag> tags, string name, int[] dimensions, List<DataTypeMember> tagMembers, int arraySize)
        {
            try
            {
                if (tagMembers != null)
                {
                    foreach (DataTypeMember mem in tagMembers)
                    {
                        if (mem.Dimensions != null)
                        {
                            // An array member replaces arraySize with its own last dimension.
                            // arraySize is not reset, so the new value carries into the members
                            // that follow.
                            arraySize = mem.Dimensions[mem.Dimensions.Length - 1];
                        }
                        if (mem.Type.Type == TagType.Structure)
                        {
                            if (mem.Dimensions == null)
                            {
                                // An empty urlName makes the URL builders fall back to the plain
                                // path.
                                AddTag(tags, name, dimensions, tagMembers, arraySize, mem, "");
                            }
                            else
                            {
                                Tag t = GetTag(tags, name, mem, dimensions, arraySize, 0, null, "");
                                if (t != null)
                                {
                                    tags.Add(t);
                                }
                            }
                        }
                        else if (mem.Dimensions == null)
                        {
                            Tag t = GetTag(name, dimensions, "");
                            if (t != null)
                            {
                                // UpdateTag appends ".member" to SourceName as raw text and to
                                // BrowseName and TargetName in sanitized form, and the tag takes
                                // the member's TagType.
                                UpdateTag(t, mem);
                                if (dimensions.Length > 1)
                                {
                                    // Both branches build the same URL: the array tag's CommUrl,
                                    // which already carries its index placeholders, plus ".member"
                                    // on both the prefixed address and the display path.
                                    t.CommUrl = CommURL.StringFromParams(_device, _addressPrefix + t.CommUrl + Constants.structureSeperator + mem.Name, Constants.tagDivValue, Constants.tagAddValue, CommURL.Action.ReadWrite, CommURL.Scan.Auto, t.CommUrl + Constants.structureSeperator + mem.Name);
                                }
                                else
                                {
                                    t.CommUrl = CommURL.StringFromParams(_device, _addressPrefix + t.CommUrl + Constants.structureSeperator + mem.Name, Constants.tagDivValue, Constants.tagAddValue, CommURL.Action.ReadWrite, CommURL.Scan.Auto, t.CommUrl + Constants.structureSeperator + mem.Name);
                                }
                                tags.Add(t);
                            }
                        }
                        else
                        {
                            Tag t = GetTag(tags, name, mem, dimensions, arraySize, 0, null, "");
                            if (t != null)
                            {
                                tags.Add(t);
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::AddTags", ex); }
        }

        /// <summary>
        /// Works like the five-argument overload, except that commUrlName replaces the array path
        /// in the URLs of scalar structure members and scalar value members. AddTag(..., mem,
        /// urlName) calls it with a URL base that already carries the element index, such as
        /// "A[index].Sub". Structure arrays and value arrays still pass an empty URL name.
        /// </summary>
        private void AddTags(List<TagSourceLibrary.Data.Tag> tags, string name, int[] dimensions, List<DataTypeMember> tagMembers, int arraySize, string commUrlName)
        {
            try
            {
                if (tagMembers != null)
                {
                    foreach (DataTypeMember mem in tagMembers)
                    {
                        if (mem.Dimensions != null)
                        {
                            arraySize = mem.Dimensions[mem.Dimensions.Length - 1];
                        }
                        if (mem.Type.Type == TagType.Structure)
                        {
                            if (mem.Dimensions == null)
                            {
                                AddTag(tags, name, dimensions, tagMembers, arraySize, mem, commUrlName);
                            }
                            else
                            {
                                Tag t = GetTag(tags, name, mem, dimensions, arraySize, 0, null, "");
                                if (t != null)
                                {
                                    tags.Add(t);
                                }
                            }
                        }
                        else if (mem.Dimensions == null)
                        {
                            Tag t = GetTag(name, dimensions, commUrlName);
                            if (t != null)
                            {
                                UpdateTag(t, mem);
                                if (dimensions.Length > 1)
                                {
                                    t.CommUrl = CommURL.StringFromParams(_device, _addressPrefix + t.CommUrl + Constants.structureSeperator + mem.Name, Constants.tagDivValue, Constants.tagAddValue, CommURL.Action.ReadWrite, CommURL.Scan.Auto, t.CommUrl + Constants.structureSeperator + mem.Name);
                                }
                                else
                                {
                                    t.CommUrl = CommURL.StringFromParams(_device, _addressPrefix + t.CommUrl + Constants.structureSeperator + mem.Name, Constants.tagDivValue, Constants.tagAddValue, CommURL.Action.ReadWrite, CommURL.Scan.Auto, t.CommUrl + Constants.structureSeperator + mem.Name);
                                }
                                tags.Add(t);
                            }
                        }
                        else
                        {
                            Tag t = GetTag(tags, name, mem, dimensions, arraySize, 0, null, "");
                            if (t != null)
                            {
                                tags.Add(t);
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::AddTags", ex); }
        }

        /// <summary>
        /// Appends one member level to an existing tag in place. A member with an empty Name, such
        /// as the synthetic element members built in GetTag, only changes Type and StructureName.
        /// </summary>
        private void UpdateTag(Tag tag, DataTypeMember mem)
        {
            try
            {
                if (mem.Name != "")
                {
                    tag.SourceName = tag.SourceName + Constants.structureSeperator + mem.Name;
                    tag.BrowseName = tag.BrowseName + Constants.structureSeperator + GetSanitizedTag(mem.Name);
                    tag.TargetName = tag.TargetName + Constants.structureSeperator + GetSanitizedTag(mem.Name);
                }
                tag.Type = mem.Type.Type;
                if (mem.Type.Type == TagType.Structure)
                {
                    // A structure member records its type name, so that UpdateTag(tag, member,
                    // arraySize) can look up the layout later.
                    tag.StructureName = mem.Type.Name;
                }
                else
                {
                    tag.StructureName = null;
                }
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::UpdateTag", ex); }
        }

        /// <summary>
        /// Handles a scalar structure member inside an array element. refTag is built first from
        /// the array path. If the member's type nests structures or arrays, that type's own Members
        /// are expanded with refTag as the base tag, using an overload chosen by the rank of the
        /// enclosing array and the kind of nesting. Otherwise refTag is emitted as it is. A member
        /// type missing from _types drops the member with no tag.
        /// </summary>
        private void AddTag(List<TagSourceLibrary.Data.Tag> tags, string name, int[] dimensions, List<DataTypeMember> tagMembers, int arraySize, DataTypeMember mem, string urlName)
        {
            try
            {
                Tag refTag = GetTag(tags, name, mem, dimensions, arraySize, 0, null, urlName);
                DataType dataType = null;
                if (!_types.TryGetValue(mem.Type.Name, out dataType)) { return; }
                int arrayIndexCount = 0;
                if (isChildStruct(dataType.Members) || isChildArray(dataType.Members))
                {
                    tagMembers = dataType.Members;

                    string indexSourceString = null;
                    string indexTargetString = null;
                    string indexBrowseString = null;
                    string indexCommUrlString = null;
                    // GetArrayIndex supplies the index text here, starting from 0. It returns 1
                    // for rank 1, or the number of outer dimensions for higher ranks, for example
                    // 2 for [2,3,4]. That count is passed on so later placeholders continue the
                    // numbering.
                    arrayIndexCount = GetArrayIndex(dimensions, arrayIndexCount, out indexSourceString, out indexTargetString, out indexBrowseString, out indexCommUrlString);
                    // A rank-1 enclosing array uses the runtime %%i%% index in the URL rather than
                    // a numbered placeholder.
                    if (dimensions.Length == 1) { indexCommUrlString = "%%i%%"; }
                    // Used only in the last branch, as the URL base for members under an array of
                    // structures that have array members. For example, name "A" and member Sub
                    // give "A[index].Sub".
                    string memberArrayTagName = name + Constants.arrayStartString + indexCommUrlString + Constants.arrayEndString + Constants.structureSeperator + mem.Name;
                    // Branch choice. Rank above 1 without array members expands the nested members
                    // against refTag with the enclosing dimensions. Rank 1, with or without
                    // structure members, makes the same call with the member's own dimensions.
                    // Rank above 1 with array members uses the six-argument overload, with the
                    // dotted path and the indexed URL base.
                    if (dimensions.Length > 1 && !isChildArray(dataType.Members))
                    {
                        AddTags(tags, name, dimensions, tagMembers, arraySize, refTag, arrayIndexCount);
                    }
                    else if (dimensions.Length == 1 && !isChildStruct(dataType.Members))
                    {
                        AddTags(tags, name, mem.Dimensions, tagMembers, arraySize, refTag, arrayIndexCount);
                    }
                    else if (dimensions.Length == 1)
                    {
                        AddTags(tags, name, mem.Dimensions, tagMembers, arraySize, refTag, arrayIndexCount);
                    }
                    else
                    {
                        AddTags(tags, name + Constants.structureSeperator + mem.Name, dimensions, tagMembers, arraySize, memberArrayTagName);
                    }
                }
                else if (refTag != null)
                {
                    // A member whose type needs no further expansion is emitted from refTag, when
                    // GetTag returned one.
                    tags.Add(refTag);
                }
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::AddTag", ex); }
        }

        /// <summary>
        /// Builds the tag for one member inside an array element. With tagMem set, tagMem is
        /// copied, the enclosing rank-1 index is added when needed, ".member" is appended, and the
        /// reference-tag overload finishes the tag. Without tagMem, the indexes come from the
        /// enclosing dimensions and the name-based overload builds the tag from scratch. Both paths
        /// end in UpdateTag(tag, member, arraySize), which wraps CommUrl and settles Size. The
        /// result is null when the member's layout was emitted member by member instead.
        /// </summary>
        private Tag GetTag(List<TagSourceLibrary.Data.Tag> tags, string name, DataTypeMember dataTypeMember, int[] dimensions, int arraySize, int arrayIndexCount, Tag tagMem, string urlName)
        {
            try
            {
                string sourceIndex = "";
                string targetIndex = "";
                string browseIndex = "";
                string commUrlIndex = "";
                Tag tag = new Tag();
                if (tagMem != null)
                {
                    arrayIndexCount = GetArrayIndex(dataTypeMember.Dimensions, arrayIndexCount, out sourceIndex, out targetIndex, out browseIndex, out commUrlIndex);
                    // The browse index falls back to arraySize when GetArrayIndex produced no
                    // browse text for a member that has dimensions.
                    if (browseIndex == "" && dataTypeMember.Dimensions != null)
                    {
                        browseIndex = arraySize.ToString();
                    }
                    // A rank-1 member uses %%i%% as its URL index.
                    if (dataTypeMember.Dimensions != null && dataTypeMember.Dimensions.Length == 1)
                    {
                        commUrlIndex = "%%i%%";
                    }

                    // The copy keeps member levels appended here off the caller's tagMem, which
                    // callers reuse across members.
                    Tag tagCpy = new Tag(tagMem.SourceName, tagMem.BrowseName, tagMem.TargetName, tagMem.Type, tagMem.Size, tagMem.CommUrl, tagMem.StructureName);
                    DataType dataType = null;
                    // For a member type missing from _types, a blank Unsupported tag is returned
                    // and the final UpdateTag is skipped.
                    if (!_types.TryGetValue(dataTypeMember.Type.Name, out dataType)) { tag.Type = TagType.Unsupported; return tag; }
                    arrayIndexCount = UpdateTag(tagCpy, dimensions, dataTypeMember, arrayIndexCount, arraySize);
                    // If the index text already uses the placeholder the counter points at, the
                    // counter moves one past it and the member's index text is computed again.
                    // This keeps two index levels from sharing one placeholder.
                    if (sourceIndex.Contains(PlaceHolders.GetArrayIndex(arrayIndexCount)))
                    {
                        arrayIndexCount++;
                        if (dataTypeMember.Dimensions != null)
                        {
                            arrayIndexCount = GetArrayIndex(dataTypeMember.Dimensions, arrayIndexCount, out sourceIndex, out targetIndex, out browseIndex, out commUrlIndex);
                        }
                    }
                    UpdateTag(tagCpy, dataTypeMember);
                    if (dataTypeMember.Name != "")
                    {
                        // The URL gets the raw member name, matching SourceName rather than the
                        // sanitized names.
                        tagCpy.CommUrl = tagCpy.CommUrl + Constants.structureSeperator + dataTypeMember.Name;
                    }
                    tag = GetTag(tags, dataTypeMember, sourceIndex, targetIndex, browseIndex, commUrlIndex, arrayIndexCount, arraySize, tagCpy);
                }
                else
                {
                    // On the path without a reference tag, the index text comes from the enclosing
                    // array's dimensions, starting at the caller's counter.
                    arrayIndexCount = GetArrayIndex(dimensions, arrayIndexCount, out sourceIndex, out targetIndex, out browseIndex, out commUrlIndex);

                    if (browseIndex == "" && dataTypeMember.Dimensions != null)
                    {
                        browseIndex = dimensions[dimensions.Length - 1].ToString();
                    }
                    tag = GetTag(tags, name, dataTypeMember, sourceIndex, targetIndex, browseIndex, commUrlIndex, arrayIndexCount, arraySize, dimensions, urlName);
                }
                // The final step for both paths. A null tag passes through as null.
                tag = UpdateTag(tag, dataTypeMember, arraySize);
                return tag;
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::GetTag", ex); }
        }

        private Tag UpdateTag(Tag tag, DataTypeMember dataTypeMember, int arraySize)
        {
            try
            {
                if (tag != null)
                {
                    if (tag.Type == TagType.Structure)
                    {
                        DataType dataType = null;
                        if (!_types.TryGetValue(tag.StructureName, out dataType)) { return tag; }
                        if (dataType.Members != null)
                        {
                            if (!isChildStruct(dataType.Members) && tag.CommUrl != null && !tag.CommUrl.Contains("SOURCE://")) 
			        { 
				    tag.CommUrl = CommURL.StringFromParams(_device, _addressPrefix + tag.CommUrl + Constants.structureSeperator + "%%mcurl%%", Constants.tagDivValue, Constants.tagAddValue, CommURL.Action.ReadWrite, CommURL.Scan.Auto,  tag.CommUrl + Constants.structureSeperator + "%%m%%");  
			    }
                        }
                        else if (tag.CommUrl != null && !tag.CommUrl.Contains("SOURCE://")) 
		        { 
			    tag.CommUrl = CommURL.StringFromParams(_device, _addressPrefix + tag.CommUrl + Constants.structureSeperator + "%%mcurl%%", Constants.tagDivValue, Constants.tagAddValue, CommURL.Action.ReadWrite, CommURL.Scan.Auto,  tag.CommUrl + Constants.structureSeperator + "%%m%%");  
		        }
                    }
                    else if (tag.CommUrl != null && !tag.CommUrl.Contains("SOURCE://"))
                    {
			tag.CommUrl = CommURL.StringFromParams(_device, _addressPrefix + tag.CommUrl,  Constants.tagDivValue, Constants.tagAddValue, CommURL.Action.ReadWrite, CommURL.Scan.Auto, tag.CommUrl);
                    }
                    // Size rules. A scalar member whose source name holds a "?" index takes
                    // arraySize. An array member takes arraySize when it is rank 1 and its URL
                    // uses %%i%%; otherwise it gets 0, unless its source name has "?". In every
                    // other case the tag keeps the Size it already had.
                    if (dataTypeMember.Dimensions == null && tag.SourceName != null && tag.SourceName.Contains(Constants.questionMark))
                    {
                        tag.Size = arraySize;
                    }
                    else if (dataTypeMember.Dimensions != null)
                    {
                        if (tag.CommUrl != null && tag.CommUrl.Contains("%%i%%") && dataTypeMember.Dimensions.Length == 1)
                        {
                            tag.Size = arraySize;
                        }
                        else if (tag.SourceName == null || !tag.SourceName.Contains(Constants.questionMark))
                        {
                            tag.Size = 0;
                        }
                    }
                    return tag;
                }
                return null;
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::UpdateTag", ex); }
        }

        /// <summary>
        /// Adds the index of a rank-1 enclosing array to a copied tag, when the member itself is an
        /// array and SourceName does not already end in "]". The counter is returned without a
        /// further increment. Example, writing Pn for PlaceHolders.GetArrayIndex(n): with counter 1
        /// and member dimensions [4], 1 &gt;= 1, so the counter becomes 0, or 1 if SourceName
        /// already contains P0. Then "[Pn]" goes on SourceName and CommUrl, "_Pn" on TargetName,
        /// and "[arraySize]" on BrowseName.
        /// </summary>
        private int UpdateTag(Tag tagCpy, int[] dimensions, DataTypeMember dataTypeMember, int arrayIndexCount, int arraySize)
        {
            try
            {
                if (dimensions != null && dimensions.Length == 1 && dataTypeMember.Dimensions != null && tagCpy.SourceName != null && tagCpy.SourceName[tagCpy.SourceName.Length - 1] != Constants.arrayEndChar)
                {
                    if (dataTypeMember.Dimensions != null && arrayIndexCount >= dataTypeMember.Dimensions.Length)
                    {
                        arrayIndexCount = arrayIndexCount - dataTypeMember.Dimensions.Length;
                        if (tagCpy.SourceName.Contains(PlaceHolders.GetArrayIndex(arrayIndexCount)))
                        {
                            arrayIndexCount++;
                        }
                    }
                    tagCpy.SourceName = tagCpy.SourceName + Constants.arrayStartString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                    tagCpy.TargetName = tagCpy.TargetName + Constants.underScore + PlaceHolders.GetArrayIndex(arrayIndexCount);
                    tagCpy.BrowseName = tagCpy.BrowseName + Constants.arrayStartString + arraySize + Constants.arrayEndString;
                    tagCpy.CommUrl = tagCpy.CommUrl + Constants.arrayStartString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                }
                return arrayIndexCount;
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::UpdateTag", ex); }
        }

        /// <summary>
        /// Builds the final tag for a member relative to arrayTag. UpdateTagIndex copies arrayTag's
        /// names and appends the member's index text. For an array member whose type has members,
        /// multi-rank names are redone, and AddTag(tags, dataType, ...) may emit the nested members
        /// into tags. For an array of a memberless type, a nameless copy of the member without
        /// dimensions runs back through GetTag with this tag as reference. Because that copy has no
        /// dimensions, the recursion ends there.
        /// </summary>
        private Tag GetTag(List<TagSourceLibrary.Data.Tag> tags, DataTypeMember dataTypeMember, string sourceIndex, string targetIndex, string browseIndex, string commUrlIndex, int arrayIndexCount, int arraySize, Tag arrayTag)
        {
            try
            {
                Tag tagCpy = new Tag();

                UpdateTagIndex(tagCpy, arrayTag, sourceIndex, targetIndex, browseIndex, commUrlIndex, dataTypeMember, arrayIndexCount);

                tagCpy.Type = dataTypeMember.Type.Type;
                if (dataTypeMember.Type.Type == TagType.Structure)
                {
                    tagCpy.StructureName = dataTypeMember.Type.Name;
                }
                if (dataTypeMember.Dimensions != null)
                {
                    // Size starts as the member's last dimension. A nameless member takes
                    // arrayTag.Size further down instead.
                    tagCpy.Size = dataTypeMember.Dimensions[dataTypeMember.Dimensions.Length - 1];
                    if (dataTypeMember.Dimensions.Length >= 1)
                    {
                        DataType dataType = null;
                        if (!_types.TryGetValue(dataTypeMember.Type.Name, out dataType)) { tagCpy.Type = TagType.Unsupported; return tagCpy; }

                        if (dataType.Members != null)
                        {
                            if (dataTypeMember.Dimensions.Length != 1)
                            {
                                UpdateTag(tagCpy, sourceIndex, targetIndex, browseIndex, arrayTag, dataType, arrayIndexCount, arraySize, dataTypeMember.Dimensions);
                            }
                            arrayIndexCount = AddTag(tags, dataType, sourceIndex, targetIndex, browseIndex, commUrlIndex, arrayTag, tagCpy, arrayIndexCount, arraySize, dataTypeMember);
                            if (tagCpy == null) { return null; }
                        }
                        else
                        {
                            DataTypeMember memberDataTypeMember = new DataTypeMember();
                            memberDataTypeMember.Name = "";
                            memberDataTypeMember.Type = dataTypeMember.Type;
                            tagCpy = GetTag(tags, tagCpy.SourceName, memberDataTypeMember, dataTypeMember.Dimensions, dataTypeMember.Dimensions[dataTypeMember.Dimensions.Length - 1], arrayIndexCount, tagCpy, "");

                        }
                    }
                }
                if (dataTypeMember.Name == "")
                {
                    // Nameless members are the synthetic element members built above, so they
                    // inherit the enclosing tag's Size.
                    tagCpy.Size = arrayTag.Size;
                }
                if (dataTypeMember.Type.Type == TagType.Structure)
                {
                    tagCpy.StructureName = dataTypeMember.Type.Name;
                }
                return tagCpy;
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::GetTag", ex); }
        }

        /// <summary>
        /// Rewrites all four names from arrayTag plus index text, depending on the member's rank
        /// and whether dataType contains arrays at any depth. Rank 1 changes the names only when it
        /// does, giving "[idx]" and "_idx". Higher ranks without nested arrays leave the last index
        /// open as "?", with URL index %%i%%. With nested arrays, the last index is the numbered
        /// placeholder for arrayIndexCount and BrowseName gets arraySize. The counter is not
        /// advanced here.
        /// </summary>
        private void UpdateTag(Tag tag, string sourceIndex, string targetIndex, string browseIndex, Tag arrayTag, DataType dataType, int arrayIndexCount, int arraySize, int[] memdimensions)
        {
            try
            {
                if (memdimensions.Length == 1)
                {
                    if (isChildCOntainsArray(dataType.Members))
                    {
                        tag.SourceName = arrayTag.SourceName + Constants.arrayStartString + sourceIndex + Constants.arrayEndString;
                        tag.TargetName = arrayTag.TargetName + Constants.underScore + targetIndex;
                        tag.BrowseName = arrayTag.BrowseName + Constants.arrayStartString + browseIndex + Constants.arrayEndString;
                        tag.CommUrl = arrayTag.CommUrl + Constants.arrayStartString + sourceIndex + Constants.arrayEndString;

                    }
                }
                else
                {
                    if (!isChildCOntainsArray(dataType.Members))
                    {
                        tag.SourceName = arrayTag.SourceName + Constants.arrayStartString + sourceIndex + Constants.commaString + Constants.questionMark + Constants.arrayEndString;
                        tag.TargetName = arrayTag.TargetName + Constants.underScore + targetIndex;
                        tag.BrowseName = arrayTag.BrowseName + Constants.arrayStartString + browseIndex + Constants.arrayEndString;
                        tag.CommUrl = arrayTag.CommUrl + Constants.arrayStartString + sourceIndex + Constants.commaString + "%%i%%" + Constants.arrayEndString;
                    }
                    else
                    {
                        tag.SourceName = arrayTag.SourceName + Constants.arrayStartString + sourceIndex + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                        tag.TargetName = arrayTag.TargetName + Constants.underScore + targetIndex + Constants.underScore + PlaceHolders.GetArrayIndex(arrayIndexCount);
                        tag.BrowseName = arrayTag.BrowseName + Constants.arrayStartString + browseIndex + Constants.commaString + arraySize + Constants.arrayEndString;
                        tag.CommUrl = arrayTag.CommUrl + Constants.arrayStartString + sourceIndex + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                    }
                }
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::UpdateTag", ex); }
        }

        /// <summary>
        /// Copies arrayTag's names and URL into tag, then appends the member's index text if there
        /// is any. Rank 1 gets "[idx]"; higher ranks get "?" and %%i%% for the last index. For a
        /// member type that has members and no nested arrays at rank above 1, the last index in all
        /// names becomes the numbered placeholder for arrayIndexCount. The counter is returned
        /// unchanged.
        /// </summary>
        private int UpdateTagIndex(Tag tag, Tag arrayTag, string sourceIndex, string targetIndex, string browseIndex, string commUrlIndex, DataTypeMember dataTypeMember, int arrayIndexCount)
        {
            try
            {
                tag.SourceName = arrayTag.SourceName;
                tag.TargetName = arrayTag.TargetName;
                tag.BrowseName = arrayTag.BrowseName;
                tag.CommUrl = arrayTag.CommUrl;

                if (sourceIndex != "")
                {
                    // dataTypeMember.Dimensions has to be non-null whenever sourceIndex is
                    // non-empty. The callers here derive sourceIndex from those same dimensions.
                    if (dataTypeMember.Dimensions.Length == 1)
                    {
                        tag.SourceName = arrayTag.SourceName + Constants.arrayStartString + sourceIndex + Constants.arrayEndString;
                        tag.TargetName = arrayTag.TargetName + Constants.underScore + targetIndex;
                        tag.BrowseName = arrayTag.BrowseName + Constants.arrayStartString + browseIndex + Constants.arrayEndString;
                        tag.CommUrl = arrayTag.CommUrl + Constants.arrayStartString + sourceIndex + Constants.arrayEndString;
                    }
                    else
                    {
                        tag.SourceName = arrayTag.SourceName + Constants.arrayStartString + sourceIndex + Constants.commaString + Constants.questionMark + Constants.arrayEndString;
                        tag.TargetName = arrayTag.TargetName + Constants.underScore + targetIndex;
                        tag.BrowseName = arrayTag.BrowseName + Constants.arrayStartString + browseIndex + Constants.arrayEndString;
                        tag.CommUrl = arrayTag.CommUrl + Constants.arrayStartString + sourceIndex + Constants.commaString + "%%i%%" + Constants.arrayEndString;
                    }
                }

                DataType dataType = null;
                // A member type missing from _types marks the tag Unsupported but keeps the names
                // already written.
                if (!_types.TryGetValue(dataTypeMember.Type.Name, out dataType)) { tag.Type = TagType.Unsupported; return arrayIndexCount; }
                if (dataType.Members != null && sourceIndex != "" && !isChildCOntainsArray(dataType.Members) && dataTypeMember.Dimensions.Length != 1)
                {
                    tag.SourceName = arrayTag.SourceName + Constants.arrayStartString + sourceIndex + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                    tag.TargetName = arrayTag.TargetName + Constants.underScore + targetIndex + Constants.underScore + PlaceHolders.GetArrayIndex(arrayIndexCount);
                    tag.BrowseName = arrayTag.BrowseName + Constants.arrayStartString + browseIndex + Constants.arrayEndString;
                    tag.CommUrl = arrayTag.CommUrl + Constants.arrayStartString + sourceIndex + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                }
                return arrayIndexCount;
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::UpdateTagIndex", ex); }
        }

        /// <summary>
        /// Names the element tag for an array member whose type has members, then lets AddMembers
        /// emit that type's members under it. With index text, UpdateTag(tag, sourceIndex, ...)
        /// does the naming. The counter then advances when the rank is above 1 and the type nests
        /// arrays, matching the placeholder that overload used. Without index text, a structure
        /// type with no nested arrays gets arrayTag's names and "[%%i%%]" on the URL. Returns the
        /// counter.
        /// </summary>
        private int AddTag(List<TagSourceLibrary.Data.Tag> tags, DataType dataType, string sourceIndex, string targetIndex, string browseIndex, string commUrlIndex, Tag arrayTag, Tag tag, int arrayIndexCount, int arraySize, DataTypeMember dataTypeMember)
        {
            try
            {
                if (sourceIndex != "")
                {
                    UpdateTag(tag, sourceIndex, targetIndex, browseIndex, arrayTag, dataType, arrayIndexCount, arraySize, dataTypeMember.Dimensions);
                    if (dataType.Members != null && isChildCOntainsArray(dataType.Members) && dataTypeMember.Dimensions.Length !=1)
                    {
                        arrayIndexCount++;
                    }
                }
                else if (dataType.Type == TagType.Structure)
                {
                    if (!isChildCOntainsArray(dataType.Members)) { tag.SourceName = arrayTag.SourceName; tag.TargetName = arrayTag.TargetName; tag.BrowseName = arrayTag.BrowseName; tag.CommUrl = arrayTag.CommUrl + Constants.arrayStartString + "%%i%%" + Constants.arrayEndString; }

                }
                else 
                {
                    if (dataTypeMember.Type.Type != TagType.Structure && dataTypeMember.Dimensions == null)
                    {
                        tag.SourceName = arrayTag.SourceName;
                        tag.TargetName = arrayTag.TargetName;
                        tag.BrowseName = arrayTag.BrowseName;
                        tag.CommUrl = arrayTag.CommUrl + Constants.arrayStartString + "%%i%%" + Constants.arrayEndString;
                    }

                    tag.SourceName = arrayTag.SourceName + Constants.arrayStartString + sourceIndex + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                    tag.TargetName = arrayTag.TargetName + Constants.underScore + PlaceHolders.GetArrayIndex(arrayIndexCount);
                    tag.BrowseName = arrayTag.BrowseName + Constants.arrayStartString + browseIndex + Constants.commaString + arraySize + Constants.arrayEndString;
                    tag.CommUrl = arrayTag.CommUrl + Constants.arrayStartString + commUrlIndex + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                    // The placeholder for arrayIndexCount has just been used in all four names, so
                    // the counter moves past it.
                    arrayIndexCount++;
                }
                // AddMembers receives the counter after any increment made here, so nested
                // placeholders do not reuse this level's number.
                AddMembers(tags, tag, dataType, dataTypeMember, arrayIndexCount);
                if (isChildStruct(dataType.Members)) { tag = null; }
                return arrayIndexCount;
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::AddTag", ex); }
        }

        /// <summary>
        /// Produces index text for all but the last dimension, one placeholder per dimension
        /// starting at arrayIndexCount, and returns the counter advanced by the number used. Rank 1
        /// indexes its only dimension and uses its length as browse text. Example, writing Pn for
        /// PlaceHolders.GetArrayIndex(n): [2,3,4] from 0 gives source and URL "P0,P1", target
        /// "P0_P1", browse "2,3", and returns 2. [5] from 3 gives "P3", browse "5", and returns 4.
        /// Null dimensions give empty strings and an unchanged counter.
        /// </summary>
        private int GetArrayIndex(int[] dimensions, int arrayIndexCount, out string sourceIndex, out string targetIndex, out string browseIndex, out string commUrlIndex)
        {
            try
            {
                sourceIndex = "";
                targetIndex = "";
                browseIndex = "";
                commUrlIndex = "";
                if (dimensions == null) { return arrayIndexCount; }
                if (dimensions.Length == 1)
                {
                    sourceIndex = PlaceHolders.GetArrayIndex(arrayIndexCount);
                    targetIndex = PlaceHolders.GetArrayIndex(arrayIndexCount);
                    commUrlIndex = PlaceHolders.GetArrayIndex(arrayIndexCount);
                    browseIndex = dimensions[0].ToString();
                    arrayIndexCount++;
                }
                else
                {
                    for (int i = 0; i < dimensions.Length - 1; i++)
                    {
                        if (i == 0)
                        {
                            sourceIndex = PlaceHolders.GetArrayIndex(arrayIndexCount);
                            targetIndex = PlaceHolders.GetArrayIndex(arrayIndexCount);
                            commUrlIndex = PlaceHolders.GetArrayIndex(arrayIndexCount);
                        }
                        else
                        {
                            sourceIndex = sourceIndex + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount);
                            targetIndex = targetIndex + Constants.underScore + PlaceHolders.GetArrayIndex(arrayIndexCount);
                            commUrlIndex = commUrlIndex + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount);
                        }
                        if (i != dimensions.Length - 1)
                        {
                            if (i == 0)
                            {
                                browseIndex = dimensions[i].ToString();
                            }
                            else
                            {
                                browseIndex = browseIndex + Constants.commaString + dimensions[i].ToString(); ;
                            }
                        }
                        arrayIndexCount++;
                    }
                }
                return arrayIndexCount;
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::GetArrayIndex", ex); }

        }

        /// <summary>
        /// Builds a member tag from the path name rather than from a reference tag. UpdateTag(tag,
        /// ..., name, ..., urlName) writes the indexed names, and an array member is then finished
        /// by GetTag(tags, tag, member, ...). A scalar member instead has its rank-1 index
        /// completed or its higher-rank names rebuilt, then gets ".member" appended. Its Size is
        /// arraySize for ranks other than 1, and 0 for rank 1.
        /// </summary>
        private Tag GetTag(List<TagSourceLibrary.Data.Tag> tags, string name, DataTypeMember dataTypeMember, string sourceIndex, string targetIndex, string browseIndex, string commUrlIndex, int arrayIndexCount, int arraySize, int[] dimensions, string urlName)
        {
            try
            {
                Tag tagMem = new Tag();

                int arrayIndexCountCpy = arrayIndexCount;
                if (dimensions != null)
                {
                    // This temporary member carries the enclosing dimensions, so UpdateTag indexes
                    // by the array rather than by the member. It shares the member's Type object.
                    DataTypeMember dataTypeMem = new DataTypeMember();
                    dataTypeMem.Type = dataTypeMember.Type;
                    dataTypeMem.Dimensions = dimensions;
                    dataTypeMem.Type.Name = dataTypeMember.Type.Name;
                    arrayIndexCount = UpdateTag(tagMem, sourceIndex, targetIndex, browseIndex, commUrlIndex, dataTypeMem, name, arrayIndexCount, urlName);
                }
                else
                {
                    arrayIndexCount = UpdateTag(tagMem, sourceIndex, targetIndex, browseIndex, commUrlIndex, dataTypeMember, name, arrayIndexCount, urlName);
                }
                if (dataTypeMember.Dimensions != null)
                {
                    tagMem = GetTag(tags, tagMem, dataTypeMember, arrayIndexCount, dimensions, arraySize);
                }
                else
                {
                    DataType dataType = null;
                    if (!_types.TryGetValue(dataTypeMember.Type.Name, out dataType)) { tagMem.Type = TagType.Unsupported; return tagMem; }
                    // Restoring the counter makes the rank-1 suffix, or the second UpdateTag call
                    // below, number its placeholder as if the first call had not advanced the
                    // counter.
                    arrayIndexCount = arrayIndexCountCpy;
                    if (dimensions != null)
                    {
                        if (dimensions.Length == 1)
                        {
                            if (isChildCOntainsArray(dataType.Members))
                            {
                                // Rank 1 with direct array members: if the source name is still
                                // open-ended, the element index is appended with the counter's
                                // placeholder and the counter advances. Without nested arrays,
                                // only the URL gets "[%%i%%]", and only when it does not already
                                // end in "]".
                                if (isChildArray(dataType.Members) && tagMem.SourceName[tagMem.SourceName.Length - 1] != Constants.arrayEndChar)
                                {
                                    tagMem.SourceName = tagMem.SourceName + Constants.arrayStartString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                                    tagMem.TargetName = tagMem.TargetName + Constants.underScore + PlaceHolders.GetArrayIndex(arrayIndexCount);
                                    tagMem.BrowseName = tagMem.BrowseName + Constants.arrayStartString + arraySize + Constants.arrayEndString;
                                    tagMem.CommUrl = tagMem.CommUrl + Constants.arrayStartString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                                    arrayIndexCount++;
                                }
                            }
                            else
                            {
                                if (dimensions.Length == 1 && tagMem.CommUrl[tagMem.CommUrl.Length - 1] != Constants.arrayEndChar)
                                {
                                    tagMem.CommUrl = tagMem.CommUrl + Constants.arrayStartString + "%%i%%" + Constants.arrayEndString;
                                }
                            }
                        }
                        else
                        {
                            DataTypeMember dataTypeMem = new DataTypeMember();
                            dataTypeMem.Type = dataTypeMember.Type;
                            // Higher ranks reuse the enclosing dimensions only when the element
                            // type has registered structure members and nested arrays. Otherwise
                            // the member's own dimensions are used; they are null on this path, so
                            // UpdateTag takes its forms for a member without dimensions.
                            if (dimensions != null && dataType.Members != null && isChildStruct(dataType.Members) && isChildCOntainsArray(dataType.Members))
                            {
                                dataTypeMem.Dimensions = dimensions;
                            }
                            else
                            {
                                dataTypeMem.Dimensions = dataTypeMember.Dimensions;
                            }
                            dataTypeMem.Type.Name = dataTypeMember.Type.Name;

                            arrayIndexCount = UpdateTag(tagMem, sourceIndex, targetIndex, browseIndex, commUrlIndex, dataTypeMem, name, arrayIndexCount, urlName);
                        }
                    }

                    tagMem.SourceName = tagMem.SourceName + Constants.structureSeperator + dataTypeMember.Name;
                    tagMem.TargetName = tagMem.TargetName + Constants.structureSeperator + GetSanitizedTag(dataTypeMember.Name);
                    tagMem.BrowseName = tagMem.BrowseName + Constants.structureSeperator + GetSanitizedTag(dataTypeMember.Name);
                    tagMem.CommUrl = tagMem.CommUrl + Constants.structureSeperator + dataTypeMember.Name;
                    if (dimensions.Length != 1)
                    {
                        tagMem.Size = arraySize;
                    }
                    else
                    {
                        tagMem.Size = 0;
                    }

                }
                if (tagMem != null)
                {
                    if (dataTypeMember.Type.Type == TagType.Structure)
                    {
                        tagMem.StructureName = dataTypeMember.Type.Name;
                    }
                    return tagMem;
                }
                return null;
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::GetTag", ex); }


        }

        /// <summary>
        /// Finishes the tag for a member that is itself an array, starting from indexed names
        /// already on tag. GetTagParams opens the member's index brackets. Then either a fresh tag
        /// is filled through UpdateTag, or the original tag is reused with ".member" appended.
        /// Element types with registered structure members are expanded through AddMembers, and
        /// null is returned. Other types keep the tag, expand nested arrays through AddTags, and
        /// take the member's last dimension as Size. Memberless element types go back through
        /// GetTag with this tag as reference.
        /// </summary>
        private Tag GetTag(List<TagSourceLibrary.Data.Tag> tags, Tag tag, DataTypeMember dataTypeMember, int arrayIndexCount, int[] dimensions, int arraySize)
        {
            try
            {
                string memberSourceIndex = "";
                string memberTargetIndex = "";
                string memberBrowseIndex = "";
                string memberCommUrlIndex = "";
                string memSourceIndex = "";
                string memTargetIndex = "";
                string memBrowseIndex = "";
                string memCommUrlIndex = "";

                // Set before the type lookup, so an early return for an unregistered type still
                // carries the element count.
                tag.Size = dataTypeMember.Dimensions[dataTypeMember.Dimensions.Length - 1];
                if (dataTypeMember.Dimensions.Length >= 1)
                {
                    DataType dataType = null;
                    if (!_types.TryGetValue(dataTypeMember.Type.Name, out dataType)) { tag.Type = TagType.Unsupported; return tag; }

                    if (dataType.Members != null)
                    {
                        bool multiDimensionalIndexes = false;
                        // With no direct array members, the member name is appended before the
                        // member's own index brackets are opened.
                        if (!isChildArray(dataType.Members) && dataTypeMember.Dimensions.Length >= 1)
                        {
                            tag.SourceName = tag.SourceName + Constants.structureSeperator + dataTypeMember.Name;
                            tag.TargetName = tag.TargetName + Constants.structureSeperator + GetSanitizedTag(dataTypeMember.Name);
                            tag.BrowseName = tag.BrowseName + Constants.structureSeperator + GetSanitizedTag(dataTypeMember.Name);
                            tag.CommUrl = tag.CommUrl + Constants.structureSeperator + dataTypeMember.Name;
                        }

                        // The bracket is left open for rank above 1, for example "X.M[P0" where P0
                        // is PlaceHolders.GetArrayIndex(0). Later steps close it.
                        arrayIndexCount = GetTagParams(dataTypeMember.Dimensions, tag, out memberSourceIndex, out memberTargetIndex, out memberCommUrlIndex, out memberBrowseIndex, out multiDimensionalIndexes, arrayIndexCount);

                        Tag arrayTag = tag;
                        tag = new Tag();
                        if (dataTypeMember.Dimensions.Length == 1)
                        {
                            if (isChildCOntainsArray(dataType.Members))
                            {
                                // A rank-1 member inside an enclosing array, whose type nests
                                // arrays below its direct members, gets a numbered element index
                                // opened, and the counter advances.
                                if (dimensions != null && !isChildArray(dataType.Members))
                                {
                                    memberSourceIndex = memberSourceIndex + Constants.arrayStartString + PlaceHolders.GetArrayIndex(arrayIndexCount);
                                    memberTargetIndex = memberTargetIndex + Constants.underScore + PlaceHolders.GetArrayIndex(arrayIndexCount);
                                    memberBrowseIndex = memberBrowseIndex + Constants.arrayStartString + arraySize;
                                    memberCommUrlIndex = memberCommUrlIndex + Constants.arrayStartString + PlaceHolders.GetArrayIndex(arrayIndexCount);
                                    arrayIndexCount++;
                                }
                            }
                            else
                            {
                                // Otherwise only the URL index is opened: with a numbered
                                // placeholder for structure types, or with %%i%% for other types.
                                if (isChildStruct(dataType.Members) || isChildCOntainsArray(dataType.Members))
                                {
                                    if (dataType.Type == TagType.Structure)
                                    {
                                        memberCommUrlIndex = memberCommUrlIndex + Constants.arrayStartString + PlaceHolders.GetArrayIndex(arrayIndexCount);
                                    }
                                    else
                                    {
                                        memberCommUrlIndex = memberCommUrlIndex + Constants.arrayStartString + "%%i%%";
                                    }
                                }
                                else
                                {
                                    memberCommUrlIndex = memberCommUrlIndex + Constants.arrayStartString + "%%i%%";
                                }
                            }
                        }
                        // A fresh tag is filled from the gathered index text only when an
                        // enclosing array exists and the element type has no direct array members.
                        // Otherwise the original tag is kept and extended by ".member".
                        if (dimensions != null && !isChildArray(dataType.Members))
                        {
                            arrayIndexCount = UpdateTag(tag, memberSourceIndex, memberTargetIndex, memberBrowseIndex, memberCommUrlIndex, arrayIndexCount, dataTypeMember);
                        }
                        else
                        {
                            tag = arrayTag;
                            tag.SourceName = tag.SourceName + Constants.structureSeperator + dataTypeMember.Name;
                            tag.TargetName = tag.TargetName + Constants.structureSeperator + GetSanitizedTag(dataTypeMember.Name);
                            tag.BrowseName = tag.BrowseName + Constants.structureSeperator + GetSanitizedTag(dataTypeMember.Name);
                            tag.CommUrl = tag.CommUrl + Constants.structureSeperator + dataTypeMember.Name;
                        }

                        // The index text is computed again from the tag as it now stands.
                        // UpdateTag then closes it for multi-rank members.
                        arrayIndexCount = GetTagParams(dataTypeMember.Dimensions, tag, out memberSourceIndex, out memberTargetIndex, out memberCommUrlIndex, out memberBrowseIndex, out multiDimensionalIndexes, arrayIndexCount);
                        if (dataTypeMember.Dimensions.Length > 1)
                        {
                            arrayIndexCount = UpdateTag(tag, memberSourceIndex, memberTargetIndex, memberBrowseIndex, memberCommUrlIndex, arrayIndexCount, dataTypeMember);
                        }
                        // Registered structure members: if a rank-1 member's source text is still
                        // open, the member's own index is added through GetArrayIndex and
                        // UpdateTag, using the tag's own names as the base. AddMembers then emits
                        // the element's members, and no tag is returned for the member itself.
                        if (isChildStruct(dataType.Members))
                        {
                            if (dataTypeMember.Dimensions.Length == 1 && memberSourceIndex[memberSourceIndex.Length - 1] != Constants.arrayEndChar)
                            {
                                arrayIndexCount = GetArrayIndex(dataTypeMember.Dimensions, arrayIndexCount, out memSourceIndex, out memTargetIndex, out memBrowseIndex, out memCommUrlIndex);
                                arrayIndexCount = UpdateTag(tag, memSourceIndex, memTargetIndex, memBrowseIndex, memCommUrlIndex, dataTypeMember, tag.SourceName, arrayIndexCount, tag.CommUrl);
                            } 
                            AddMembers(tags, tag, dataType, dataTypeMember, arrayIndexCount);
                            if (isChildStruct(dataType.Members))
                            {
                                return null;
                            }
                        }
                        else
                        {
                            tag.Type = dataTypeMember.Type.Type;
                            if (dataTypeMember.Type.Type == TagType.Structure)
                            {
                                tag.StructureName = dataTypeMember.Type.Name;
                            }
                            // Nested arrays are emitted by AddTags against this tag before Size is
                            // set on the tag itself.
                            if (isChildCOntainsArray(dataType.Members))
                            {
                                AddTags(tags, tag.SourceName, dataTypeMember.Dimensions, dataType.Members, arraySize, tag, arrayIndexCount);
                            }
                            tag.Size = dataTypeMember.Dimensions[dataTypeMember.Dimensions.Length - 1];
                        }
                    }
                    else
                    {
                        DataTypeMember memberDataTypeMember = new DataTypeMember();
                        memberDataTypeMember.Name = dataTypeMember.Name;
                        memberDataTypeMember.Type = dataTypeMember.Type;
                        memberDataTypeMember.Dimensions = dataTypeMember.Dimensions;
                        tag = GetTag(tags, tag.SourceName, memberDataTypeMember, dataTypeMember.Dimensions, dataTypeMember.Dimensions[dataTypeMember.Dimensions.Length - 1], arrayIndexCount, tag, "");
                    }

                }

                return tag;
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::AddTags", ex); }
        }

        /// <summary>
        /// Closes open index text built by GetTagParams and writes it into tag, leaving source text
        /// that already ends in "]" untouched. Without nested arrays, rank above 1 closes with
        /// ",?]" and ",%%i%%]". Rank 1 closes the URL, and closes the source only if it appears to
        /// end in a placeholder. With nested arrays, a non-structure member without dimensions gets
        /// ",?]". A structure member gets a numbered last index at higher ranks, which advances the
        /// counter, or a plain "]" at rank 1.
        /// </summary>
        private int UpdateTag(Tag tag, string sourceName, string targetName, string browseName, string commUrlName, int arrayIndexCount, DataTypeMember dataTypeMember)
        {
            try
            {
                DataType dataType = null;
                if (!_types.TryGetValue(dataTypeMember.Type.Name, out dataType)) { tag.Type = TagType.Unsupported; return arrayIndexCount; }


                if (sourceName != null)
                {
                    if (!isChildCOntainsArray(dataType.Members))
                    {
                        if (dataTypeMember.Dimensions.Length > 1)
                        {
                            if (sourceName[sourceName.Length - 1] != Constants.arrayEndChar)
                            {
                                tag.SourceName = sourceName + Constants.commaString + Constants.questionMark + Constants.arrayEndString;
                                tag.TargetName = targetName;
                                tag.BrowseName = browseName + Constants.arrayEndString;
                                tag.CommUrl = commUrlName + Constants.commaString + "%%i%%" + Constants.arrayEndString;
                            }
                        }
                        else if (sourceName[sourceName.Length - 1] != Constants.arrayEndChar)
                        {
                            // The placeholder for 0 is used only for its last character. It tests
                            // whether the source name ends in an index that still needs its
                            // closing bracket.
                            string arrayIndexSymbol = PlaceHolders.GetArrayIndex(0);
                            if (sourceName[sourceName.Length - 1] == arrayIndexSymbol[arrayIndexSymbol.Length - 1])
                            {
                                tag.SourceName = sourceName + Constants.arrayEndString;
                            }
                            else
                            {
                                tag.SourceName = sourceName;
                            }
                            tag.CommUrl = commUrlName + Constants.arrayEndString;
                            tag.TargetName = targetName;
                            tag.BrowseName = browseName;
                        }
                    }
                    else if (dataTypeMember.Type.Type != TagType.Structure)
                    {
                        if (dataTypeMember.Dimensions == null && sourceName[sourceName.Length - 1] != Constants.arrayEndChar)
                        {
                            tag.SourceName = sourceName + Constants.commaString + Constants.questionMark + Constants.arrayEndString;
                            tag.TargetName = targetName;
                            tag.BrowseName = browseName + Constants.arrayEndString;
                            tag.CommUrl = commUrlName + Constants.arrayEndString;
                        }
                    }
                    else
                    {
                        if (dataTypeMember.Dimensions.Length > 1)
                        {
                            if (sourceName[sourceName.Length - 1] != Constants.arrayEndChar)
                            {
                                tag.SourceName = sourceName + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                                tag.TargetName = targetName + Constants.underScore + PlaceHolders.GetArrayIndex(arrayIndexCount);
                                tag.BrowseName = browseName + Constants.commaString + dataTypeMember.Dimensions[dataTypeMember.Dimensions.Length - 1] + Constants.arrayEndString;
                                tag.CommUrl = commUrlName + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                                arrayIndexCount++;
                            }
                        }
                        else if (sourceName[sourceName.Length - 1] != Constants.arrayEndChar)
                        {
                            tag.SourceName = sourceName + Constants.arrayEndString;
                            tag.TargetName = targetName;
                            tag.BrowseName = browseName + Constants.arrayEndString;
                            tag.CommUrl = commUrlName + Constants.arrayEndString;
                        }
                    }

                }
                return arrayIndexCount;
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::UpdateTag", ex); }
        }

        /// <summary>
        /// Writes all four names of tag from a base path name, index text and an optional URL base
        /// urlName, then copies the member's TagType and structure name. With index text: a scalar
        /// member of a type without nested arrays gets "name[idx,?]". A rank-1 member gets "[idx]",
        /// appended to names already on the tag if there are any. Anything else gets a numbered
        /// last index, after which the counter advances. A member type missing from _types marks
        /// the tag Unsupported and returns before any names are written.
        /// </summary>
        private int UpdateTag(Tag tag, string sourceIndex, string targetIndex, string browseIndex, string commUrlIndex, DataTypeMember dataTypeMember, string name, int arrayIndexCount, string urlName)
        {
            try
            {
                if (sourceIndex != "")
                {
                    DataType dataType = null;
                    if (!_types.TryGetValue(dataTypeMember.Type.Name, out dataType))
                    {
                        tag.Type = TagType.Unsupported;
                        return arrayIndexCount;
                    }

                    if (!isChildCOntainsArray(dataType.Members) && dataTypeMember.Dimensions == null)
                    {
                        tag.SourceName = name + Constants.arrayStartString + sourceIndex + Constants.commaString + Constants.questionMark + Constants.arrayEndString;
                        tag.TargetName = GetSanitizedTag(name) + Constants.underScore + targetIndex;
                        tag.BrowseName = GetSanitizedTag(name) + Constants.arrayStartString + browseIndex + Constants.arrayEndString;
                        // With a URL base, the index is appended only when there is browse text.
                        // An empty browse index means the URL base is used as it stands.
                        if (urlName == "")
                        {
                            tag.CommUrl = name + Constants.arrayStartString + sourceIndex + Constants.commaString + "%%i%%" + Constants.arrayEndString;
                        }
                        else if (browseIndex != "")
                        {
                            tag.CommUrl = urlName + Constants.arrayStartString + sourceIndex + Constants.commaString + "%%i%%" + Constants.arrayEndString;
                        }
                        else
                        {
                            tag.CommUrl = urlName;
                        }
                        
                    }
                    else if (dataTypeMember.Dimensions != null && dataTypeMember.Dimensions.Length == 1)
                    {
                        if (tag.SourceName != null && tag.SourceName != "")
                        {
                            tag.SourceName = tag.SourceName + Constants.arrayStartString + sourceIndex + Constants.arrayEndString;
                            tag.TargetName = tag.TargetName + Constants.underScore + targetIndex;
                            tag.BrowseName = tag.BrowseName + Constants.arrayStartString + browseIndex + Constants.arrayEndString;
                        }
                        else
                        {
                            tag.SourceName = name + Constants.arrayStartString + sourceIndex + Constants.arrayEndString;
                            tag.TargetName = GetSanitizedTag(name) + Constants.underScore + targetIndex;
                            tag.BrowseName = GetSanitizedTag(name) + Constants.arrayStartString + browseIndex + Constants.arrayEndString;
                        }

                        // For a rank-1 member, the callers here run GetArrayIndex first, so
                        // arrayIndexCount - 1 is the placeholder just used for the source name.
                        // When this type's own Members nest arrays, placeholder 0 is used instead,
                        // unless the URL already contains it.
                        string arrayIndex = "";
                        if (isChildCOntainsArray(this.Members))
                        {
                            arrayIndex = PlaceHolders.GetArrayIndex(0);
                            if (tag.CommUrl != null)
                            {
                                if (!tag.CommUrl.Contains(PlaceHolders.GetArrayIndex(0)))
                                {
                                    arrayIndex = PlaceHolders.GetArrayIndex(0);
                                }
                                else
                                {
                                    arrayIndex = PlaceHolders.GetArrayIndex(arrayIndexCount - 1);
                                }
                            }
                        }
                        else
                        {
                            arrayIndex = PlaceHolders.GetArrayIndex(arrayIndexCount - 1);
                        }
                        if (urlName == "")
                        {
                            tag.CommUrl = name + Constants.arrayStartString + arrayIndex + Constants.arrayEndString;
                        }
                        else if (urlName[urlName.Length - 1] == Constants.arrayEndChar)
                        {
                            tag.CommUrl = urlName;
                        }
                        else
                        {
                            tag.CommUrl = urlName + Constants.arrayStartString + arrayIndex + Constants.arrayEndString;
                        }

                    }
                    else
                    {
                        // The counter's placeholder becomes the last index in SourceName,
                        // TargetName and the URL. When the member is an array, BrowseName gets the
                        // member's last dimension in that position.
                        tag.SourceName = name + Constants.arrayStartString + sourceIndex + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                        tag.TargetName = GetSanitizedTag(name) + Constants.underScore + targetIndex + Constants.underScore + PlaceHolders.GetArrayIndex(arrayIndexCount);
                        if (dataTypeMember.Dimensions != null)
                        {
                            tag.BrowseName = GetSanitizedTag(name) + Constants.arrayStartString + browseIndex + Constants.commaString + dataTypeMember.Dimensions[dataTypeMember.Dimensions.Length - 1] + Constants.arrayEndString;
                        }
                        else
                        {
                            tag.BrowseName = GetSanitizedTag(name) + Constants.arrayStartString + browseIndex + Constants.arrayEndString;
                        }
                        if (urlName == "")
                        {
                            tag.CommUrl = name + Constants.arrayStartString + sourceIndex + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                        }
                        else if (browseIndex != "")
                        {
                            tag.CommUrl = urlName + Constants.arrayStartString + sourceIndex + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                        }
                        else
                        {
                            tag.CommUrl = urlName;
                        }
                        arrayIndexCount++;
                    }
                }
                else
                {
                    DataType dataType = null;
                    if (!_types.TryGetValue(dataTypeMember.Type.Name, out dataType))
                    {
                        tag.Type = TagType.Unsupported;
                        return arrayIndexCount;
                    }

                    // Without index text, a numbered index is added only when there is browse text
                    // and this.Members, the type running the method rather than the member's type,
                    // nests arrays.
                    if (browseIndex != "" && isChildCOntainsArray(this.Members))
                    {
                        tag.SourceName = name + Constants.arrayStartString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                        tag.TargetName = GetSanitizedTag(name) + Constants.underScore + PlaceHolders.GetArrayIndex(arrayIndexCount);
                        tag.BrowseName = GetSanitizedTag(name) + Constants.arrayStartString + browseIndex + Constants.arrayEndString;
                        if (urlName == "")
                        {
                            tag.CommUrl = name + Constants.arrayStartString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                        }
                        else if (browseIndex != "")
                        {
                            tag.CommUrl = urlName + Constants.arrayStartString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                        }
                        else
                        {
                            tag.CommUrl = urlName;
                        }
                        arrayIndexCount++;
                    }
                    else
                    {
                        // Plain path: TargetName and BrowseName are the same sanitized string, and
                        // the URL base is urlName when one is given.
                        tag.SourceName = name;
                        string sanitizedTag = GetSanitizedTag(name);
                        tag.TargetName = sanitizedTag;
                        tag.BrowseName = sanitizedTag;
                        if (urlName == "")
                        {
                            tag.CommUrl = name;
                        }
                        else
                        {
                            tag.CommUrl = urlName;
                        }
                    }
                }
                tag.Type = dataTypeMember.Type.Type;
                if (dataTypeMember.Type.Type == TagType.Structure)
                {
                    tag.StructureName = dataTypeMember.Type.Name;
                }
                return arrayIndexCount;
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::UpdateTag", ex); }
        }

        /// <summary>
        /// Emits the members of an array element type under tag. As soon as a structure member is
        /// met while the type has registered structure members, or this.Members has arrays, the
        /// whole member list goes to AddTags and the loop stops. Otherwise, structure members, and
        /// every member of a type with arrays but no structure members, either extend tag's names
        /// or go to AddTag. They extend the names when the enclosing member is scalar, and go to
        /// AddTag when it is an array. Members of a type with neither arrays nor structures add
        /// nothing here.
        /// </summary>
        private void AddMembers(List<TagSourceLibrary.Data.Tag> tags, Tag tag, DataType dataType, DataTypeMember dataTypeMember, int arrayIndexCount)
        {
            try
            {
                foreach (DataTypeMember mem in dataType.Members)
                {
                    if (mem.Type.Type == TagType.Structure)
                    {
                        if (isChildStruct(dataType.Members) || isChildArray(this.Members))
                        {
                            // dataTypeMember.Dimensions has to be non-null here, because its last
                            // entry becomes arraySize.
                            AddTags(tags, tag.SourceName, dataTypeMember.Dimensions, dataType.Members, dataTypeMember.Dimensions[dataTypeMember.Dimensions.Length - 1], tag, arrayIndexCount);
                            return;
                        }
                        else
                        {
                            if (dataTypeMember.Dimensions == null)
                            {
                                // The member path is appended to the same tag object, so several
                                // such members in one type extend that one tag in turn.
                                tag.SourceName = tag.SourceName + Constants.structureSeperator + mem.Name;
                                tag.TargetName = tag.TargetName + Constants.structureSeperator + GetSanitizedTag(mem.Name);
                                tag.BrowseName = tag.BrowseName + Constants.structureSeperator + GetSanitizedTag(mem.Name);
                            }
                            if (dataTypeMember.Dimensions != null)
                            {
                                AddTag(tags, tag.SourceName, dataTypeMember.Dimensions, dataType.Members, dataTypeMember.Dimensions[dataTypeMember.Dimensions.Length - 1], mem, tag, arrayIndexCount);
                            }

                        }
                    }
                    else if (isChildArray(dataType.Members) && !isChildStruct(dataType.Members))
                    {
                        if (mem.Dimensions == null)
                        {
                            tag.SourceName = tag.SourceName + Constants.structureSeperator + mem.Name;
                            tag.TargetName = tag.TargetName + Constants.structureSeperator + GetSanitizedTag(mem.Name);
                            tag.BrowseName = tag.BrowseName + Constants.structureSeperator + GetSanitizedTag(mem.Name);
                        }
                        if (dataTypeMember.Dimensions != null)
                        {
                            AddTag(tags, tag.SourceName, dataTypeMember.Dimensions, dataType.Members, dataTypeMember.Dimensions[dataTypeMember.Dimensions.Length - 1], mem, tag, arrayIndexCount);
                        }
                    }

                }
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::AddMembers", ex); }
        }

        /// <summary>
        /// Handles one member relative to a reference tag. When the member's type nests structures
        /// or arrays, a new tag is named from refTag, indexed by the enclosing dimensions if the
        /// member is an array. The member type's own members are then expanded under it through
        /// AddTags, and the tag from the first GetTag call is not added. Otherwise that tag is
        /// emitted with its structure name set. A member type missing from _types adds nothing.
        /// </summary>
        private void AddTag(List<TagSourceLibrary.Data.Tag> tags, string name, int[] dimensions, List<DataTypeMember> tagMembers, int arraySize, DataTypeMember mem, Tag refTag, int arrayIndexCount)
        {
            try
            {
                Tag t = GetTag(tags, name, mem, dimensions, arraySize, arrayIndexCount, refTag, "");
                DataType dataType = null;
                if (!_types.TryGetValue(mem.Type.Name, out dataType)) { return; }
                if (isChildStruct(dataType.Members) || isChildArray(dataType.Members))
                {
                    t = new Tag();
                    tagMembers = dataType.Members;
                    if (mem.Dimensions != null)
                    {
                        string sourceName;
                        string targetName;
                        string commUrlName;
                        string browseName;
                        bool isMultiDim;
                        // Example, writing Pn for PlaceHolders.GetArrayIndex(n): refTag source
                        // "A", enclosing dimensions [2,3], counter 0 and arraySize 3. This gives
                        // source "A[P0,P1]", BrowseName "A[2,3]", a target ending "_P0_P1", and
                        // counter 2, before ".member" is added.
                        arrayIndexCount = GetTagParams(dimensions, refTag, out sourceName, out targetName, out commUrlName, out browseName, out isMultiDim, arrayIndexCount);
                        if (isMultiDim)
                        {
                            t.BrowseName = browseName + Constants.arrayEndString;
                        }
                        else
                        {
                            t.BrowseName = browseName;
                        }
                        if (dimensions.Length > 1)
                        {
                            t.SourceName = sourceName + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                            t.TargetName = targetName + Constants.underScore + PlaceHolders.GetArrayIndex(arrayIndexCount);
                            t.BrowseName = browseName + Constants.commaString + arraySize + Constants.arrayEndString;
			    t.CommUrl = commUrlName + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                            arrayIndexCount++;
                        }
                        else
                        {
                            // At rank 1, GetTagParams leaves refTag's strings as they are, so only
                            // ".member" is added.
                            t.SourceName = sourceName;
                            t.TargetName = targetName;
                            t.CommUrl = commUrlName;
                        }
                        t.SourceName = t.SourceName + Constants.structureSeperator + mem.Name;
                        t.TargetName = t.TargetName + Constants.structureSeperator + GetSanitizedTag(mem.Name);
                        t.BrowseName = t.BrowseName + Constants.structureSeperator + GetSanitizedTag(mem.Name);
			t.CommUrl = t.CommUrl + Constants.structureSeperator + mem.Name;
                    }
                    else
                    {
                        t.SourceName = refTag.SourceName + Constants.structureSeperator + mem.Name;
                        t.TargetName = refTag.TargetName + Constants.structureSeperator + GetSanitizedTag(mem.Name);
                        t.BrowseName = refTag.BrowseName + Constants.structureSeperator + GetSanitizedTag(mem.Name);
                        t.CommUrl = refTag.CommUrl + Constants.structureSeperator + mem.Name;
                    }
                    AddTags(tags, name, mem.Dimensions, tagMembers, arraySize, t, arrayIndexCount);
                }
                else
                {
                    if (mem.Type.Type == TagType.Structure)
                    {
                        t.StructureName = mem.Type.Name;
                    }
                    if (t != null)
                    {
                        tags.Add(t);
                    }
                }
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::AddTag", ex); }
        }

        /// <summary>
        /// Walks a member list relative to refTag and emits each member. A scalar structure member
        /// first makes sure refTag carries the rank-1 element index, then goes to AddTag. A
        /// structure array gets a tag from GetTag with a copy of refTag, added only when its
        /// element type has no registered structure members. Value members get a tag from GetTag
        /// with refTag and are added. An unregistered structure type ends the whole walk, so the
        /// remaining members are skipped.
        /// </summary>
        private void AddTags(List<TagSourceLibrary.Data.Tag> tags, string name, int[] dimensions, List<DataTypeMember> tagMembers, int arraySize, Tag refTag, int arrayIndexCount)
        {
            try
            {
                if (tagMembers != null)
                {
                    foreach (DataTypeMember mem in tagMembers)
                    {
                        if (mem.Dimensions != null)
                        {
                            arraySize = mem.Dimensions[mem.Dimensions.Length - 1];
                        }
                        if (mem.Type.Type == TagType.Structure)
                        {
                            // The copy serves as the reference for structure arrays, so their
                            // naming does not change the shared refTag.
                            Tag t = new Tag(refTag.SourceName, refTag.BrowseName, refTag.TargetName, refTag.Type, refTag.Size, refTag.CommUrl, refTag.StructureName);
                            if (mem.Dimensions == null)
                            {
                                DataType dataType = null;
                                if (!_types.TryGetValue(mem.Type.Name, out dataType)) { return; }
                                if (dimensions != null && dimensions.Length == 1)
                                {
                                    // For a rank-1 enclosing array, refTag itself gains the
                                    // element index once. The counter steps back to reuse the
                                    // placeholder of the index already consumed, and is restored
                                    // after the append. The "]" this leaves makes later members
                                    // skip the step.
                                    if (refTag.SourceName != null && refTag.SourceName[refTag.SourceName.Length - 1] != Constants.arrayEndChar)
                                    {
                                        arrayIndexCount--;
                                        refTag.SourceName = refTag.SourceName + Constants.arrayStartString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                                        refTag.TargetName = refTag.TargetName + Constants.underScore + PlaceHolders.GetArrayIndex(arrayIndexCount);
                                        refTag.BrowseName = refTag.BrowseName + Constants.arrayStartString + arraySize + Constants.arrayEndString;
                                        arrayIndexCount++;
                                    }
                                }
                                t.SourceName = refTag.SourceName + Constants.structureSeperator + mem.Name;
                                t.BrowseName = refTag.BrowseName + Constants.structureSeperator + GetSanitizedTag(mem.Name);
                                t.TargetName = refTag.TargetName + Constants.structureSeperator + GetSanitizedTag(mem.Name);

                                // refTag, now indexed, is passed rather than t, so the member is
                                // named from the reference tag.
                                AddTag(tags, name, dimensions, tagMembers, arraySize, mem, refTag, arrayIndexCount);
                            }
                            else
                            {
                                if (mem.Type.Type == TagType.Structure)
                                {
                                    t.StructureName = mem.Type.Name;
                                }
                                DataType dataType = null;
                                if (!_types.TryGetValue(mem.Type.Name, out dataType)) { return; }

                                // GetTag gets the copy t, whose StructureName was just set. The
                                // result's StructureName selects the element type checked next.
                                Tag arrayTag = GetTag(tags, name, mem, dimensions, arraySize, arrayIndexCount, t, "");
                                if (!_types.TryGetValue(arrayTag.StructureName, out dataType)) { return; }
                                if (!isChildStruct(dataType.Members) && arrayTag != null)
                                {
                                    tags.Add(arrayTag);
                                }

                            }
                        }
                        else if (mem.Dimensions == null)
                        {
                            Tag t = GetTag(tags, name, mem, dimensions, arraySize, arrayIndexCount, refTag, "");
                            if (t != null)
                            {
                                t.Type = mem.Type.Type;
                                if (mem.Type.Type == TagType.Structure)
                                {
                                    t.StructureName = mem.Type.Name;
                                }
                                tags.Add(t);
                            }
                        }
                        else
                        {
                            Tag t = GetTag(tags, name, mem, dimensions, arraySize, arrayIndexCount, refTag, "");
                            if (t != null)
                            {
                                tags.Add(t);
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::AddTags", ex); }
        }

        /// <summary>
        /// Builds the unwrapped array tag for path name, with index text from GetTagParams starting
        /// at placeholder 0. Type comes from this type, and StructureName from Name for structures.
        /// Rank above 1 leaves the last index open as "?", with URL index %%i%%, and keeps the last
        /// dimension as Size. Rank 1 gets the indexed names and Size 0. Its URL carries placeholder
        /// 0 unless commUrl is given, in which case commUrl is used unchanged. Null dimensions
        /// return a blank tag.
        /// </summary>
        private Tag GetTag(string name, int[] dimensions, string commUrl)
        {
            try
            {
                string sourceName;
                string targetName;
                string commUrlName;
                string browseName;
                int size = 0;
                bool isMultiDim = false;
                Tag t = new Tag();
                if (dimensions != null)
                {
                    size = dimensions[dimensions.Length - 1];
                    GetTagParams(dimensions, name, out sourceName, out targetName, out commUrlName, out browseName, out isMultiDim, 0 ,commUrl);
                    t.Size = size;
                    t.TargetName = targetName;
                    if (isMultiDim)
                    {
                        t.BrowseName = browseName + Constants.arrayEndString;
                    }
                    else
                    {
                        t.SourceName = sourceName;
                        t.BrowseName = browseName;
                        t.Size = 0;
                    }
                    t.Type = Type;

                    if (dimensions.Length > 1)
                    {
                        t.SourceName = sourceName + Constants.commaString + Constants.questionMark + Constants.arrayEndString;
                        t.CommUrl = commUrlName + Constants.commaString + "%%i%%" + Constants.arrayEndString;
                    }
                    else if (dimensions.Length == 1)
                    {
                        if (commUrl == "")
                        {
                            t.CommUrl = commUrlName + Constants.arrayStartString + PlaceHolders.GetArrayIndex(0) + Constants.arrayEndString;
                        }
                        else
                        {
                            t.CommUrl = commUrlName;
                        }
                    }
                    else
                    {
                        t.SourceName = sourceName;
                        t.CommUrl = commUrlName;
                    }
                    if (Type == TagType.Structure)
                    {
                        t.StructureName = Name;
                    }
                }
                return t;
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::GetTag", ex); }
        }

        /// <summary>
        /// Computes index text from a plain path, writing Pn for PlaceHolders.GetArrayIndex(n).
        /// Rank 1 gives closed names, "name[Pc]", target "_Pc" and browse "[d0]", and the URL stays
        /// commUrl or name. Higher ranks give open names for all but the last dimension. For
        /// example [2,3,4] from counter 0 gives "name[P0,P1", target "_P0_P1", browse "[2,3", and a
        /// URL base rebuilt from name, with isMultiDim true. Returns the advanced counter.
        /// </summary>
        private int GetTagParams(int[] dimensions, string name, out string sourceName, out string targetName, out string commUrlName, out string browseName, out bool isMultiDim, int arrayIndexCount, string commUrl)
        {
            try
            {
                sourceName = name;
                string sanitizedName = GetSanitizedTag(name);
                targetName = sanitizedName;

                // An empty commUrl makes the path itself the URL base.
                commUrlName = commUrl != "" ? commUrl : name;

                 browseName = sanitizedName;

                isMultiDim = false;
                if (dimensions == null) { return arrayIndexCount; }
                if (dimensions.Length == 1)
                {
                    sourceName = name + Constants.arrayStartString + PlaceHolders.GetArrayIndex(arrayIndexCount) + Constants.arrayEndString;
                    targetName = targetName + Constants.underScore + PlaceHolders.GetArrayIndex(arrayIndexCount);
                    browseName = sanitizedName + Constants.arrayStartString + dimensions[0] + Constants.arrayEndString;
                    arrayIndexCount++;
                }
                else
                {
                    for (int i = 0; i < dimensions.Length - 1; i++)
                    {
                        if (i == 0)
                        {
                            sourceName = name + Constants.arrayStartString + PlaceHolders.GetArrayIndex(arrayIndexCount);
                            commUrlName = name + Constants.arrayStartString + PlaceHolders.GetArrayIndex(arrayIndexCount);
                            
                        }
                        else
                        {
                            sourceName = sourceName + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount);
                            commUrlName = commUrlName + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount);
                        }
                        targetName = targetName + Constants.underScore + PlaceHolders.GetArrayIndex(arrayIndexCount);
                        if (i != dimensions.Length - 1)
                        {
                            isMultiDim = true;
                            if (i == 0)
                            {
                                browseName = sanitizedName + Constants.arrayStartString + dimensions[i];
                            }
                            else
                            {
                                browseName = browseName + Constants.commaString + dimensions[i];
                            }
                        }
                        arrayIndexCount++;
                    }
                }
                return arrayIndexCount;
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::GetTagParams", ex); }
        }

        /// <summary>
        /// Reference-tag version of GetTagParams. It starts from arrayTag's four strings and opens
        /// index text for all but the last dimension, using the dimensions themselves as browse
        /// text. A source name already ending in "]" leaves the source and URL unchanged and does
        /// not advance the counter. Browse text ending in "]" is likewise left as it is, while
        /// TargetName still gets each placeholder. Rank 1 changes nothing and leaves isMultiDim
        /// false.
        /// </summary>
        private int GetTagParams(int[] dimensions, Tag arrayTag, out string sourceName, out string targetName, out string commUrlName, out string browseName, out bool isMultiDim, int arrayIndexCount)
        {
            try
            {
                isMultiDim = false;
                sourceName = arrayTag.SourceName;
                targetName = arrayTag.TargetName;
                commUrlName = arrayTag.CommUrl;
                browseName = arrayTag.BrowseName;
                string originalSourceName = sourceName;
                if (dimensions == null) { return arrayIndexCount; }
                int arraySize = dimensions[dimensions.Length - 1];
                for (int i = 0; i < dimensions.Length - 1; i++)
                {
                    if (i == 0)
                    {
                        // added if to avoid the extra [] indexes
                        if (sourceName[sourceName.Length - 1] != Constants.arrayEndChar)
                        {
                            sourceName = arrayTag.SourceName + Constants.arrayStartString + PlaceHolders.GetArrayIndex(arrayIndexCount);
                            commUrlName = arrayTag.CommUrl + Constants.arrayStartString + PlaceHolders.GetArrayIndex(arrayIndexCount);
                        }
                    }
                    else if (sourceName[sourceName.Length - 1] != Constants.arrayEndChar)
                    {
                        sourceName = sourceName + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount);
                        commUrlName = commUrlName + Constants.commaString + PlaceHolders.GetArrayIndex(arrayIndexCount);
                    }
                    targetName = targetName + Constants.underScore + PlaceHolders.GetArrayIndex(arrayIndexCount);
                    if (i != dimensions.Length - 1)
                    {
                        isMultiDim = true;
                        if (i == 0)
                        {
                            if (browseName[browseName.Length - 1] != Constants.arrayEndChar)
                            {
                                browseName = arrayTag.BrowseName + Constants.arrayStartString;
                                browseName = browseName + dimensions[i];
                            }
                        }
                        else if (browseName[browseName.Length - 1] != Constants.arrayEndChar)
                        {
                            browseName = browseName + Constants.commaString + dimensions[i];
                        }
                    }
                    // The test uses the name as it was on entry. Once the first pass has appended
                    // an open bracket, the remaining dimensions still advance the counter.
                    if (originalSourceName != null && originalSourceName[originalSourceName.Length - 1] != Constants.arrayEndChar)
                    {
                        arrayIndexCount++;
                    }
                }
                return arrayIndexCount;
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::GetTagParams", ex); }
            
        }

        /// <summary>
        /// Emits one flat tag whose TargetName and BrowseName are both sanitizedTargetName, with
        /// Size arraySize. A nonzero arraySize adds "[%%i%%]" after the path in both URL arguments.
        /// Structure types then also get ".%%mcurl%%" on the address and ".%%m%%" on the display
        /// path. For a Structure type, StructureName is this type's Name. Example: "Buf", size 10,
        /// not a structure, gives address _addressPrefix + "Buf[%%i%%]" and display "Buf[%%i%%]".
        /// </summary>
        private void AddTag(List<TagSourceLibrary.Data.Tag> tags, string name, int arraySize, TagSourceLibrary.Data.TagType type, string sanitizedTargetName)
        {
            try
            {
                Tag tag = new Tag();
                tag.Type = type;
                tag.SourceName = name;
                tag.TargetName = sanitizedTargetName;
                tag.BrowseName = sanitizedTargetName;
                tag.Size = arraySize;
                if (tag.Type == TagType.Structure)
                {
                    tag.StructureName = Name;
                }

                if (type == TagType.Structure)
                {
                    if (arraySize == 0) { tag.CommUrl = CommURL.StringFromParams(_device, _addressPrefix + name + Constants.structureSeperator + "%%mcurl%%", Constants.tagDivValue, Constants.tagAddValue, CommURL.Action.ReadWrite, CommURL.Scan.Auto, name + Constants.structureSeperator + "%%m%%"); }
		    else { tag.CommUrl = CommURL.StringFromParams(_device, _addressPrefix + name + Constants.arrayStartString + "%%i%%" + Constants.arrayEndString + Constants.structureSeperator + "%%mcurl%%", Constants.tagDivValue, Constants.tagAddValue, CommURL.Action.ReadWrite, CommURL.Scan.Auto, name + Constants.arrayStartString + "%%i%%" + Constants.arrayEndString + Constants.structureSeperator + "%%m%%"); }
                }
                else
                {
		    if (arraySize == 0) { tag.CommUrl = CommURL.StringFromParams(_device, _addressPrefix + name, Constants.tagDivValue, Constants.tagAddValue, CommURL.Action.ReadWrite, CommURL.Scan.Auto,  name); }
		    else { tag.CommUrl = CommURL.StringFromParams(_device, _addressPrefix + name + Constants.arrayStartString + "%%i%%" + Constants.arrayEndString, Constants.tagDivValue, Constants.tagAddValue, CommURL.Action.ReadWrite, CommURL.Scan.Auto, name + Constants.arrayStartString + "%%i%%" + Constants.arrayEndString); }
                }
                tags.Add(tag);
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::AddTag", ex); }
        }

        /// <summary>
        /// True when any member is typed Structure and that type name is registered in _types. An
        /// unregistered structure member does not count, and a null or empty list gives false.
        /// </summary>
        private bool isChildStruct(List<DataTypeMember> Members)
        {
            try
            {
                bool isChildStruct = false;
                if (Members != null)
                {
                    foreach (DataTypeMember mem in Members)
                    {
                        if (mem.Type.Type == TagType.Structure && _types.ContainsKey(mem.Type.Name))
                        {
                            isChildStruct = true;
                        }
                    }
                }
                return isChildStruct;
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::isChildStruct", ex); }
        }

        /// <summary>
        /// True when any direct member has Dimensions. Nested members are not examined, and null
        /// gives false.
        /// </summary>
        private bool isChildArray(List<DataTypeMember> Members)
        {
            try
            {
                bool isChildArray = false;
                if (Members != null)
                {
                    foreach (DataTypeMember mem in Members)
                    {
                        if (mem.Dimensions != null)
                        {
                            isChildArray = true;
                        }
                    }
                }
                return isChildArray;
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::isChildArray", ex); }
        }

        /// <summary>
        /// Depth-first check for arrays anywhere below: a direct member with Dimensions, or a
        /// structure member whose registered type contains one. The first structure member whose
        /// type is missing from _types ends the search with false, even if a later member is an
        /// array. A null list gives false.
        /// </summary>
        private bool isChildCOntainsArray(List<DataTypeMember> Members)
        {
            try
            {
                bool isChildArray = false;
                if (Members != null)
                {
                    foreach (DataTypeMember mem in Members)
                    {
                        if (mem.Dimensions != null)
                        {
                            isChildArray = true;
                            return isChildArray;
                        }
                        else if (mem.Type.Type == TagType.Structure)
                        {
                            DataType dt = null;
                            if (!_types.TryGetValue(mem.Type.Name, out dt)) { return false; }
                            isChildArray = isChildCOntainsArray(dt.Members);
                            if (isChildArray)
                            {
                                return true;
                            }
                        }
                    }
                }
                return isChildArray;
            }
            catch (Exception ex) { throw new Exception("Exception in DataType::isChildCOntainsArray", ex); }
        }

        /// <summary>
        /// True when any member of any registered type has exactly this name. GetSanitizedTag uses
        /// the result to decide whether a path segment keeps its "." separator.
        /// </summary>
        private bool isChildContainsStruct(string name)
        {
            try
            {
                bool isChild = false;
                if (_types != null)
                {
                    foreach (KeyValuePair<string, DataType> dt in this._types)
                    {
                        if (dt.Value.Members != null)
                        {
                            foreach (DataTypeMember mem in dt.Value.Members)
                            {
                                if (mem.Name == name)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return isChild;
            }
            catch (Exception ex) { throw new Exception("Exception in DataType:: isChildContainsStruct", ex); }
        }

        /// <summary>
        /// Replaces every non-word character with "_", or with "__" when the input already contains
        /// "__". It then prefixes _sanitizationPrefix if the result does not start with a letter.
        /// Examples: "Tag-1" gives "Tag_1", "a__b c" gives "a__b__c", and "1A" gives
        /// _sanitizationPrefix + "1A". An empty input throws from char.IsLetter, and the exception
        /// is wrapped.
        /// </summary>
        private string GetSanitizedTagName(string driveraddress)
        {
            try
            {
                string sanitizedTag = "";

                string microtagexception = "__";
                if (driveraddress.Contains(microtagexception))
                {
                    sanitizedTag = Regex.Replace(driveraddress, Constants.ValidString, Constants.doubleunderScore);  
                }
                else
                {
                    sanitizedTag = Regex.Replace(driveraddress, Constants.ValidString, Constants.underScore);
                }
                if (!char.IsLetter(sanitizedTag, 0))
                {
                    sanitizedTag = _sanitizationPrefix + sanitizedTag;
                }
                return sanitizedTag;
            }
            catch (Exception ex) { throw new Exception("Exception in  DataType::GetSanitizedTagName", ex); }
        }

        /// <summary>
        /// Sanitizes a dotted path one segment at a time. Each later segment is joined with "." if
        /// it exactly matches a member name of some registered type, and with "_" otherwise. A
        /// trailing dot adds "_". Example: "Line1.Motor[2]", with no member named "Motor[2]", gives
        /// "Line1_Motor_2_"; "Line1.Speed", where Speed is a member name, gives "Line1.Speed".
        /// </summary>
        private string GetSanitizedTag(string name)
        {

            try
            {
                string[] tagParts = name.Split('.');
                tagParts = ValidateTagParts(tagParts);
                string sanitizedTag = "";
                if (tagParts.Length == 0) { sanitizedTag = GetSanitizedTagName(name); }
                else
                {
                    sanitizedTag = GetSanitizedTagName(tagParts[0]);
                    for (int i = 1; i < tagParts.Length; i++)
                    {
                        string part = tagParts[i];

                        if (isChildContainsStruct(part))
                        {
                            sanitizedTag = sanitizedTag + Constants.structureSeperator + GetSanitizedTagName(part);
                        }
                        else
                        {
                            sanitizedTag = sanitizedTag + Constants.underScore + GetSanitizedTagName(part);
                        }
                    }
                }
                if (name.EndsWith("."))
                {
                    sanitizedTag += Constants.underScore;
                }
                return sanitizedTag;
            }
            catch (Exception ex) { throw new Exception("Exception in  DataType::GetSanitizedTag", ex); }
        }

        /// <summary>
        /// List.Remove drops only the first empty segment. ".A" and "A..B" each lose their one
        /// empty segment, while "A...B" still keeps one.
        /// </summary>
        private string[] ValidateTagParts(string[] tagParts)
        {
            List<string> validTagParts = new List<string>(tagParts);
            validTagParts.Remove("");
            return validTagParts.ToArray<string>();
        }

        /// <summary>
        /// Text pieces shared by the name and URL builders. arrayEndChar has to stay the same
        /// character as arrayEndString, because the checks for open or closed indexes compare last
        /// characters with it.
        /// </summary>
        private class Constants
        {
            /// <summary>
            /// Regex class matching any single non-word character; GetSanitizedTagName replaces
            /// each match.
            /// </summary>
            public const string ValidString = @"[^\w]";

            public static string structureSeperator = ".";
            public static string arrayStartString = "[";
            public static string arrayEndString = "]";
            public static char arrayEndChar = ']';
            public static string commaString = ",";
            public static string underScore = "_";
            public static string doubleunderScore = "__";
            /// <summary>
            /// Marks an index left open in SourceName. UpdateTag(tag, member, arraySize) looks for
            /// it when deciding Size.
            /// </summary>
            public static string questionMark = "?";
            /// <summary>
            /// Passed to CommURL.StringFromParams as its two numeric arguments.
            /// </summary>
            public static int tagDivValue = 1;
            public static int tagAddValue = 0;
        }
    }
}
