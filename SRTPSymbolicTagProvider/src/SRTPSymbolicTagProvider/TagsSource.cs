/*
 * Builds the tag list for a configured SRTP symbolic source. GetTags drives ReadTags, which parses
 * the configured source file, may write an XSY file next to it and opens that file with an
 * XSYManager. The later steps read only through that manager. Structure definitions, four
 * primitive types and an unsupported type are registered by name in _providerTypes, and each
 * datablock variable is then looked up there by its type name and expanded into tags. Every method
 * rethrows failures wrapped with its own name, so the inner exception chain traces the call path.
 */
using System;
using System.Collections.Generic;
using TagSourceLibrary;
using TagSourceLibrary.Data;
using TagSourceLibrary.PLC;
using System.Windows.Forms;
using System.IO;
using System.Xml.Linq;
using XSYManager;

/// <summary>
/// This class is the core of the Tag Provider and contains the code to
/// list all tags in the PLC programs. It inherits its functionality from 
/// TagsSourceBase, that is an abstract class containing useful methods that 
/// help speeding up the development of drivers. This class also inherits
/// the Config property from TagsSourceBase, but in this case, the Config
/// property is overridden with a custom implementation.
/// </summary>

namespace SRTPSymbolicTagProvider
{
    public class TagsSource : TagsSourceBase
    {
        /// <summary>
        /// Type registry keyed by type name. Each DataType created here is handed this same
        /// dictionary and Structures. The first entry for a name wins, because every insert is
        /// guarded by ContainsKey.
        /// </summary>
        private Dictionary<string, TagSourceLibrary.PLC.DataType> _providerTypes = new Dictionary<string, TagSourceLibrary.PLC.DataType>();

        private SRTPSymbolicConfig _config;

        private XSYManager.XSYManager _manager;

        /// <summary>
        /// Replaced by a new list on each ReadTags and filled by ReadVariables.
        /// </summary>
        private List<Tag> _tags;


        /// <summary>
        /// Reads all tags from the configured source file, creates intern variables and
        /// returns the specified tags.
        /// </summary>
        /// <returns>The tags found in the source file</returns>
        protected override Tag[] GetTags()
        {
            try
            {
                ReadTags();
                // Drops the manager and its loaded document once the tags are read; ReadTags
                // builds a fresh one when it reads again.
                _manager = null;
                return _tags.ToArray();
            }
            catch (Exception exception)
            {
                throw new Exception("Exception in TagsSource::GetTags", exception);
            }
        }

        /// <summary>
        /// Converts the source file to an XSY file, sets the tags into
        /// structures based on the PLC database, creates unsupported types,
        /// primitive types and reads the variables.
        /// </summary>
        private void ReadTags()
        {
            try
            {
                if(_config != null)
                {
                    SEFileManager analyst = new SEFileManager();
                    // Each Config access re-runs the lock and FindSource in the getter below.
                    if(analyst != null && !String.IsNullOrEmpty((Config as SRTPSymbolicConfig).FullPathSourceFile))
                    {
                        int parseResult = analyst.ParseByXMLDocument((Config as SRTPSymbolicConfig).FullPathSourceFile);
                        // Only a result of 0 goes on to write and open the XSY file.
                        if (parseResult == 0)
                        {
                            FileInfo fi = new FileInfo((Config as SRTPSymbolicConfig).FullPathSourceFile);
                            if (fi != null)
                            {
                                String directory = fi.Directory.ToString();
                               
                                String filename = Path.GetFileNameWithoutExtension((Config as SRTPSymbolicConfig).FullPathSourceFile);
                                if (!String.IsNullOrEmpty(directory) && !String.IsNullOrEmpty(filename))
                                {
                                    List<SEDatablock> datablocklist = analyst.GetDataBlockList();
                                    if(datablocklist.Count > 0)
                                    {
                                        // The XSY file is only generated when the source holds at
                                        // least one datablock.
                                        analyst.GenerateXSYFileArray(datablocklist, directory + "\\" + filename);
                                    }
                                    // Opens the base path plus ".xsy" whether or not it was
                                    // regenerated above, so an empty datablock list leaves any
                                    // earlier file at that path in use.
                                    _manager = new XSYManager.XSYManager(directory + "\\" + filename + ".xsy");
                                }
                            }
                        }
                    }
                }


                // Order matters: definitions are registered before primitives and the unsupported
                // type, and all types must be registered before ReadVariables looks them up by
                // name.
                _tags = new List<Tag>();
                // Clearing is needed because the ContainsKey guards would otherwise keep types
                // from a previous read in place of the new ones.
                Structures.Clear();
                _providerTypes.Clear();
                ReadDefinitions();
                AddPrimitiveTypes();
                AddUnsupportedType();
                ReadVariables(_tags);

            }
            catch (Exception exception)
            {
                throw new Exception("Exception in TagsSource::ReadTags", exception);
            }
        }

        /// <summary>
        /// Returns the SRTP symbolic configuration when the source is found.
        /// </summary>
        public override TagSourceLibrary.ISourceConfig Config
        {
            get
            {
                // Serializes the lazy creation of _config with the FindSource check.
                lock (this)
                {
                    if (_config == null)
                    {
                        _config = new SRTPSymbolicConfig(ConfigPath, SourceName);
                    }

                    // Returns null when the source name is not found in the configuration, so the
                    // provider reports no config for it.
                    if (_config.FindSource(SourceName))
                    {
                        return _config;
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Registers one structure type for each DDT source element in the XSY document.
        /// </summary>
        private void ReadDefinitions()
        {
            try
            {
                IEnumerable<XElement> xElements = _manager.GetDDTSource();
                if (xElements != null)
                {
                    foreach (XElement xElement in xElements)
                    {
                        ReadElement(xElement);
                    }
                }
                xElements = null;
            }
            catch (Exception exception)
            {
                throw new Exception("Exception in TagsSource::ReadDefinitions", exception);
            }
        }

        private void ReadElement(XElement element)
        {
            try
            {
                // Each structure gets a new DataType bound to the shared registry, prefixes,
                // source name and Structures.
                TagSourceLibrary.PLC.DataType dataType = new TagSourceLibrary.PLC.DataType(_providerTypes, Constants.addressPrefix, Constants.sanitizationPrefix, SourceName, Structures);
                dataType.Members = new List<DataTypeMember>();

                dataType.Name = _manager.GetDDTSourceName(element);
                dataType.Type = TagType.Structure;

                IEnumerable<XElement> variables = _manager.GetMembersOfDDTSource(element);
                if (variables != null)
                {
                    foreach (XElement variable in variables)
                    {
                        AddMember(variable, dataType);
                    }
                }

                // With duplicate DDT names, only the first definition is kept; later ones are
                // built but discarded.
                if (!_providerTypes.ContainsKey(_manager.GetDDTSourceName(element)))
                {
                    _providerTypes.Add(_manager.GetDDTSourceName(element), dataType);
                }
            }
            catch (Exception exception)
            {
                throw new Exception("Exception in TagsSource::ReadElement", exception);
            }
        }

        /// <summary>
        /// Adds one member to a structure definition, with the member's type given by name only.
        /// </summary>
        private void AddMember(XElement variable, TagSourceLibrary.PLC.DataType dataType)
        {
            try
            {
                DataTypeMember member = new DataTypeMember();

                DataBlockType dbType = _manager.GetType(variable);
                

                // A null ArrayDims marks a scalar member. For an array, each entry is a dimension
                // size; for example, a range of 1..5 gives a size of 5.
                if (dbType.ArrayDims != null)
                {
                    member.Dimensions = dbType.ArrayDims.ToArray();
                }

                // A bare DataType carrying just the name and TagType, tied to the same registry as
                // the registered types.
                TagSourceLibrary.PLC.DataType memberType = new TagSourceLibrary.PLC.DataType(this._providerTypes, Constants.addressPrefix, Constants.sanitizationPrefix, this.SourceName, this.Structures);
                memberType.Type = dbType.tagType;
                if (memberType.Type == TagType.Structure)
                {
                    // A structure member refers to its user-defined type by that type's own name.
                    memberType.Name = dbType.typeName;
                }
                else
                {
                    // Non-structure members take their TagType name, which lines up with the
                    // names registered in AddPrimitiveTypes and AddUnsupportedType.
                    memberType.Name = Enum.GetName(typeof(TagType), memberType.Type);
                }


                // The member name is read from the element's name attribute.
                member.Name = _manager.GetName(variable);            
                member.Type = memberType;
                dataType.Members.Add(member);

                dbType = null;
	
            }
            catch (Exception exception)
            {
                throw new Exception("Exception in TagsSource::AddMember", exception);
            }
        }

        /// <summary>
        /// Registers Integer, Real, String and Boolean under their Constants.PrimitiveTypes enum
        /// names.
        /// </summary>
        private void AddPrimitiveTypes()
        {
            try
            {
                AddPrimitiveType(Constants.PrimitiveTypes.Integer, TagType.Integer);
                AddPrimitiveType(Constants.PrimitiveTypes.Real, TagType.Real);
                AddPrimitiveType(Constants.PrimitiveTypes.String, TagType.String);
                AddPrimitiveType(Constants.PrimitiveTypes.Boolean, TagType.Boolean);
            }
            catch (Exception exception)
            {
                throw new Exception("Exception in TagsSource::AddPrimitiveTypes", exception);
            }
        }

        /// <summary>
        /// Registers a catch-all type under Constants.unSupported with TagType.Unsupported.
        /// </summary>
        private void AddUnsupportedType()
        {
            try
            {
                string unSupported = Constants.unSupported;
                TagSourceLibrary.PLC.DataType dataType = new TagSourceLibrary.PLC.DataType(this._providerTypes, Constants.addressPrefix, Constants.sanitizationPrefix, this.SourceName, this.Structures);
                dataType.Name = unSupported;
                dataType.Type = TagType.Unsupported;
                if (!_providerTypes.ContainsKey(unSupported))
                {
                    _providerTypes.Add(unSupported, dataType);
                }
            }
            catch (Exception exception)
            {
                throw new Exception("Exception in TagsSource::AddUnsupportedType", exception);
            }
        }

        private void AddPrimitiveType(Constants.PrimitiveTypes type, TagType tagType)
        {
            try
            {
                // The enum member's name becomes the registry key; for example,
                // PrimitiveTypes.Real is stored under "Real".
                string typeName = Enum.GetName(typeof(Constants.PrimitiveTypes), type);
                TagSourceLibrary.PLC.DataType primitiveType = new TagSourceLibrary.PLC.DataType(this._providerTypes, Constants.addressPrefix, Constants.sanitizationPrefix, this.SourceName, this.Structures);
                primitiveType.Name = typeName;
                primitiveType.Type = tagType;
                if (!_providerTypes.ContainsKey(typeName))
                {
                    _providerTypes.Add(typeName, primitiveType);
                }
            }
            catch (Exception exception)
            {
                throw new Exception("Exception in TagsSource::AddPrimitiveType", exception);
            }
        }

        /// <summary>
        /// Turns each datablock variable returned by the manager into tags under the variable's
        /// name.
        /// </summary>
        private void ReadVariables(List<Tag> tags)
        {
            try
            {
                // When the manager requires a topological address, variables without one are not
                // returned and produce no tags.
                IEnumerable<XElement> xElements = _manager.GetDataBlocks();

                foreach (XElement xElement in xElements)
                {
                    string name = _manager.GetName(xElement);

                    DataBlockType dbType = _manager.GetType(xElement);

                    string typeName = "";

                    // Type names are built the same way as in AddMember, so variables and
                    // structure members resolve against the same registry keys.
                    if (dbType.tagType == TagType.Structure)
                    {
                        typeName = dbType.typeName;
                    }
                    else
                    {
                        typeName = Enum.GetName(typeof(TagType), dbType.tagType);
                    }

                    // Passes null for scalars, or the dimension sizes as an array.
                    GetTags(tags, name, typeName, dbType.ArrayDims == null ? null : dbType.ArrayDims.ToArray());
                }
            }
            catch (Exception exception)
            {
                throw new Exception("Exception in TagsSource::ReadVariables", exception);
            }
        }

        private void GetTags(List<Tag> tags, string name, string type, int[] arrayDims)
        {
            try
            {
                TagSourceLibrary.PLC.DataType dataType;
                // A variable whose type name is not registered is skipped without error and adds
                // no tags.
                if (!_providerTypes.TryGetValue(type, out dataType))
                {
                    return;
                }
                // The registered type appends the tags for this variable and its array dimensions
                // to the shared list.
                dataType.GetTags(tags, name, arrayDims);
            }
            catch (Exception exception)
            {
                throw new Exception("Exception in TagsSource::GetTags", exception);
            }
        }

        

    }
}
