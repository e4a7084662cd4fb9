/*
 * Collects symbols and turns them, on demand, into tags and structure definitions keyed
 * case-insensitively. Symbols are first sorted by name so that each symbol's members follow it
 * directly. A single scan then decides whether each symbol becomes a structure tag with its
 * members, a set of array tags or a single tag, and it skips symbols already covered by an earlier
 * structure or array. Results are cached in the dictionaries and rebuilt only after AddSymbol
 * clears them, and both getters share one build.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TagSourceLibrary.Data;
using TagSourceLibrary.PLC;

namespace CSysTagProvider
{
    class SimilarTags
    {
        /// <summary>
        /// Its order changes: each build re-sorts this list in place.
        /// </summary>
        private List<SimpleSymbol> _inSymbols = new List<SimpleSymbol>();
        private Dictionary<string, DataType> _providerTypes = new Dictionary<string, DataType>();
        /// <summary>
        /// Keyed by each tag's SourceName; the first tag with a given name wins and later ones are
        /// dropped.
        /// </summary>
        private Dictionary<string, Tag> _outTags = new Dictionary<string, Tag>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Keyed by the generated structure type name; a later structure with the same name
        /// replaces the earlier one.
        /// </summary>
        private Dictionary<string, Structure> _structures = new Dictionary<string, Structure>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Limits of each array symbol converted as a whole, keyed by its name; single-tag symbols
        /// whose name, minus its last index, is listed here are skipped.
        /// </summary>
        private Dictionary<string, ArrayLimits[]> _arrayLimit = new Dictionary<string, ArrayLimits[]>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Leaves _source and _config null, and the build passes those nulls on to the converter
        /// calls.
        /// </summary>
        public SimilarTags()
        {
        }

        private string _source;
        private PLCConfig _config;

        public SimilarTags(string source, PLCConfig config)
        {
            _source = source;
            _config = config;
        }

        public void AddSymbol(SimpleSymbol symbol)
        {
            // Any earlier result is dropped once a tag exists, so the next getter call rebuilds
            // from all symbols, including this one.
            _inSymbols.Add(symbol);

            if (_outTags.Count != 0)
            {
                _outTags.Clear();
                _structures.Clear();
                _providerTypes.Clear();
                _arrayLimit.Clear();
            }
        }

        public Dictionary<string, Tag> GetSimilarTags()
        {
            // An empty tag set doubles as "not built", so a build that yields no tags runs again
            // on every call.
            if (_outTags.Count == 0)
            {
                FindTagsAndStructures();
            }
            return _outTags;
        }
        public Dictionary<string, Structure> GetSimilarStructures()
        {
            // Checks the tag count, not the structure count, so this shares the cache with
            // GetSimilarTags and one build fills both.
            if (_outTags.Count == 0)
            {
                FindTagsAndStructures();
            }
            return _structures;
        }

        private void FindTagsAndStructures()
        {
            _outTags.Clear();
            _structures.Clear();
            _providerTypes.Clear();
            _arrayLimit.Clear();

            int totalSize = 0;                  // total offset size of tags
            // Names of structure-typed symbols rejected as structures; their structure-typed
            // descendants are later skipped.
            List<string> nonStructSymbols = new List<string>();

            //Sort symbols to check structures
            SortSymbols();

            //Create tags and structures
            for (int index = 0; index < _inSymbols.Count; index++)
            {
                // A structure-typed symbol that is last in the sorted list has no members after it
                // and produces nothing.
                SimpleSymbol symbol = _inSymbols[index];

                //Get structure type based on the symbol type
                string structureType = SymbolToTagConverter.ConvertStructure(symbol.Type);

                //Check if tag is structure
                if (structureType != "")
                {
                    //if this is the last tag, just ignore current and move to other.
                    if (index != _inSymbols.Count - 1)
                    {
                        //Check if this item is child of structure. if yes, just ignore.
                        bool isChild = false;
                        // The name must continue a rejected parent with "." or "[", so "Pump" does
                        // not make "Pump2" a child; a child found here yields neither structure
                        // nor tag.
                        foreach (string parentName in nonStructSymbols)
                        {
                            if (symbol.Name.StartsWith(parentName))
                            {
                                if (symbol.Name.StartsWith(parentName + ".") || symbol.Name.StartsWith(parentName + "["))
                                {
                                    isChild = true;
                                    break;
                                }
                            }
                        }
                        if (!isChild)
                        {
                            //Check all other symbols and get all members in structures
                            bool foundStruct = false;
                            List<SimpleSymbol> members = new List<SimpleSymbol>();

                            int memberIndex = index + 1;

                            //get array dimentions
                            ArrayLimits[] arrayDimensions = SymbolToTagConverter.GetArraysSizes(symbol.Type);

                            //Only no dimensions or a single dimension starting with index 0 are supported
                            if (arrayDimensions.Length == 0 || (arrayDimensions.Length == 1 && arrayDimensions[0].Lower == 0))
                            {
                                //Array structures are named item[0], item[1], ...
                                //Other structures are named item.x, item.y, ..

                                foundStruct = true;
                                memberIndex = index + 1;


                                // Relies on the sort: members form one contiguous run after the
                                // parent. The first name that does not start with parent. or
                                // parent[ ends the run, and memberIndex then points at it.
                                for (; memberIndex < _inSymbols.Count; memberIndex++)
                                {
                                    SimpleSymbol member = _inSymbols[memberIndex];

                                    // This next symbol is not part of the structure.
                                    if (!member.Name.StartsWith(symbol.Name + ".") && !member.Name.StartsWith(symbol.Name + "["))
                                        break;

                                    // No arrays of structures. Make sure there are not two [] or a structure.
                                    if (member.Name.StartsWith(symbol.Name + "[") && (member.Name.IndexOf('[') != member.Name.LastIndexOf('[')))
                                    {
                                        // A second '[' in an element name means an array inside
                                        // the element, e.g. S[0].v[1], and that rejects the whole
                                        // structure.
                                        foundStruct = false;
                                        break;
                                    }

                                    // Ignore array elements; only members that are not array elements or start with [0] are used.
                                    if (!(member.Name.StartsWith(symbol.Name + "[") && member.Name.EndsWith("]")) && (!member.Name.StartsWith(symbol.Name + "[") || member.Name.StartsWith(symbol.Name + "[0]")))
                                    {
                                        // No arrays or structures of structures
                                        if (member.IsStructure || member.IsArray)
                                        {
                                            // Kept members are non-array children such as P.a and
                                            // children of element 0 such as S[0].x. Bare elements
                                            // like S[0] and children of other elements like S[1].x
                                            // are skipped. A kept member flagged as structure or
                                            // array rejects the structure.
                                            foundStruct = false;
                                            break;
                                        }
                                        // Save this member for processing.
                                        members.Add(member);
                                    }
                                }


                                // A candidate with no usable member is not treated as a structure.
                                if (members.Count == 0)
                                    foundStruct = false;
                            }

                            // Generate the Studio Tag (part of the structure)
                            if (foundStruct)
                            {
                                Structure structure = new Structure();

                                //Add members
                                for (int i = 0; i < members.Count; i++)
                                {
                                    string memberName = members[i].Name;
                                    // Only the text after the last dot names the member, so S[0].x
                                    // and P.x both give x.
                                    int parentDotPos = memberName.LastIndexOf(".");

                                    //Ignore parent name
                                    if (parentDotPos > 0)
                                    {
                                        memberName = memberName.Substring(parentDotPos + 1);
                                    }

                                    //Add tag
                                    string studioStructureName = SymbolToTagConverter.ConvertMember(memberName);
                                    // Members whose converted names collide keep the first one.
                                    if (!structure.ContainsKey(studioStructureName))
                                    {
                                        try
                                        {
                                            Member member = new Member(studioStructureName, memberName, SymbolToTagConverter.ConvertType(members[i].Type), memberName);
                                            structure.Add(studioStructureName, member);

                                        }
                                        catch (ArgumentException)
                                        {
                                            // A type that ConvertType rejects with
                                            // ArgumentException still becomes a member, typed
                                            // Unsupported.
                                            Member member = new Member(studioStructureName, memberName, TagType.Unsupported, memberName);
                                            structure.Add(studioStructureName, member);
                                        }
                                    }
                                }

                                // The type name comes from the source-qualified symbol name, with
                                // each "." in the converter's result replaced by "_", and it is
                                // the key in _structures.
                                string studioStructureType = SymbolToTagConverter.ConvertStructure(_source + "." + symbol.Name).Replace(".", "_");

                                Tag structTag = SymbolToTagConverter.ConvertStructure(_source, symbol, studioStructureType, _config);

                                //Add struct and tag if created
                                if (structTag != null)
                                {
                                    // The structure is registered only when a tag was created for
                                    // it.
                                    _structures[studioStructureType] = structure;
                                    if (!_outTags.ContainsKey(structTag.SourceName))
                                    {
                                        _outTags.Add(structTag.SourceName, structTag);
                                    }
                                }
                                // Jumps past the consumed members: the loop's increment lands on
                                // memberIndex, the first symbol outside the run. A rejected
                                // candidate takes the other branch and is not skipped past, so its
                                // members are then handled one by one.
                                index = memberIndex - 1;
                            }
                            else
                            {
                                nonStructSymbols.Add(symbol.Name);
                            }
                        }
                    }
                }
                else if (SymbolToTagConverter.IsArrayCompatibleWithStudio(symbol.Type))
                {
                    totalSize = 1;

                    //Get array dimentions
                    ArrayLimits[] arrayDimensions = SymbolToTagConverter.GetArraysSizes(symbol.Type);

                    //Add array limits to array
                    if (!_arrayLimit.ContainsKey(symbol.Name))
                    {
                        // The first limits recorded for a name are kept.
                        _arrayLimit.Add(symbol.Name, arrayDimensions);
                    }

                    //Calculate total size.
                    for (int i = 0; i < arrayDimensions.Length; i++)
                    {
                        totalSize *= arrayDimensions[i].Upper + 1;
                    }

                    //Add all tags under a sigle tag
                    Tag[] arrayTags = SymbolToTagConverter.ConvertArray(_source, symbol, arrayDimensions, _config);
                    // ConvertArray may return several tags; each is added unless its SourceName
                    // already exists.
                    foreach (Tag tag in arrayTags)
                    {
                        if (!_outTags.ContainsKey(tag.SourceName))
                        {
                            _outTags.Add(tag.SourceName, tag);
                        }
                    }
                }
                else if (!SymbolToTagConverter.IsArray(symbol.Type))
                {
                    //Remove last array from name
                    string arrayName = RemoveLastArray(symbol.Name);

                    //Check if parent name is an array
                    if (!_arrayLimit.ContainsKey(arrayName))
                    {

                        // Reached only for types that are neither structure nor array. Example:
                        // A[3] reduces to A, and if A was converted as an array, the element is
                        // skipped because the array tags already cover it. Array types that the
                        // compatibility check rejects never reach here and yield no tag.
                        Tag tag = SymbolToTagConverter.Convert(_source, symbol, _config);
                        if (tag != null)
                        {
                            if (!_outTags.ContainsKey(tag.SourceName))
                            {
                                _outTags.Add(tag.SourceName, tag);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The first sort by part count is discarded in effect: the final order is a full sort by
        /// name alone, an ordinal string comparison in which "." and "[" order before every other
        /// character, so a symbol's members directly follow it.
        /// </summary>
        private void SortSymbols()
        {
            //First sort by amount of name parts
            List<SimpleSymbol> inSymbols = new List<SimpleSymbol>(_inSymbols);
            inSymbols.Sort(delegate(SimpleSymbol firstSymbol, SimpleSymbol nextSymbol)
            {
                return GetAmountOfParts(firstSymbol.Name).CompareTo(GetAmountOfParts(nextSymbol.Name));
            });

            //Then sort by name
            List<SimpleSymbol> sortSymbols = new List<SimpleSymbol>(inSymbols);
            // Example: plain ordinal order puts AB between A and A[0], since 'B' is below '['.
            // With the replacements the order is A, A[0], A[0].x, AB, which keeps A's members
            // contiguous.
            sortSymbols.Sort(delegate(SimpleSymbol firstSymbol, SimpleSymbol nextSymbol)
            {
                return string.CompareOrdinal(firstSymbol.Name.Replace('.', '\u0001').Replace('[', '\u0002'), nextSymbol.Name.Replace('.', '\u0001').Replace('[', '\u0002'));
            });

            //copy sorted back to original.
            _inSymbols.Clear();

            // Refills the existing list object rather than replacing it.
            for (int cnt = sortSymbols.Count, i = 0; i < cnt; i++)
            {
                _inSymbols.Add(sortSymbols[i]);
            }
        }

        /// <summary>
        /// Counts dot-separated parts: "A.b.c" gives 3, and a name without dots gives 1.
        /// </summary>
        private int GetAmountOfParts(string str)
        {
            string[] parts = str.Split('.');
            return (parts.Length);
        }

        /// <summary>
        /// Removes only the last bracket pair: "A[1][2]" gives "A[1]" and "A[2].x" gives "A.x". A
        /// name without a well-formed pair is returned unchanged.
        /// </summary>
        private string RemoveLastArray(string name)
        {
            int startIndex = name.LastIndexOf('[');
            int endIndex = name.LastIndexOf(']');

            string returnName = name;

            if ((startIndex >= 0) && (endIndex >= 0) && (endIndex > startIndex))
            {
                returnName = returnName.Substring(0, startIndex) + returnName.Substring(endIndex + 1, returnName.Length - (endIndex + 1));
            }

            return returnName;
        }

        private ArrayLimits[] GetArrayLimits(string name)
        {
            List<ArrayLimits> arrayLimitsFromName = new List<ArrayLimits>();

            int len = 0;


            int startIndex = name.IndexOf('[');
            int endIndex = name.IndexOf(']');

            string tempName = name;

            while ((startIndex >= 0) && (endIndex >= 0))
            {
                string parentName = tempName.Substring(0, startIndex);

                if (_arrayLimit.ContainsKey(parentName))
                {
                    ArrayLimits[] parentArr = _arrayLimit[parentName];
                    for (int i = 0; i < parentArr.Length; i++)
                    {
                        arrayLimitsFromName.Add(parentArr[i]);
                        len++;
                    }
                }

                tempName = parentName + tempName.Substring(endIndex + 1, tempName.Length - (endIndex + 1));

                startIndex = tempName.IndexOf('[');
                endIndex = tempName.IndexOf(']');
            }

            return arrayLimitsFromName.ToArray();
        }
    }

    /// <summary>
    /// Holds one symbol; the type text drives conversion, and the numeric type id supplies the two
    /// flag bits below.
    /// </summary>
    class SimpleSymbol
    {
        private string _name;
        private string _type;
        private string _structure;
        private uint _typeId;

        public SimpleSymbol(string name, string type, uint typeId)
        {
            _name = name;
            _type = type;
            _structure = "";
            _typeId = typeId;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string Structure
        {
            get { return _structure; }
            set { _structure = value; }
        }

        public bool IsStructure
        {
            // Tests bit 16 of the type id; the two flags are read independently, so both can be
            // set.
            get { return (_typeId & 0x010000) > 0; }
        }

        public bool IsArray
        {
            // Tests bit 17 of the type id.
            get { return (_typeId & 0x020000) > 0; }
        }

    }
}
