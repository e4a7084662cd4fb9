/*
 * Builds the tag list for a Siemens PLC source. GetTags calls ReadTags, which refreshes the XSY
 * export from the PLC when it is stale, opens it with XSYManager, then fills a name-to-DataType
 * registry with structure definitions, four primitive types and an Unsupported type before
 * expanding each data block variable into tags through its registered DataType. Definitions must
 * be registered before ReadVariables runs, since a variable whose type name has no entry is
 * silently skipped. The registry and the base Structures are cleared on each read, the manager is
 * released afterwards, and tags with special characters in their source names are dropped last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TagSourceLibrary.PLC;
using TagSourceLibrary.Config;
using TagSourceLibrary.Data;
using TagSourceLibrary;
using System.IO;
using SITIATagProvider;
using NativeWrappers;
using XSYManager;

namespace SITIATagProvider
{
    public class TagsSource : TagSourceLibrary.TagsSourceBase
    {
        /// <summary>
        /// Created lazily by the Config getter; ReadTags creates a new manager only when this is
        /// set.
        /// </summary>
        private SiemensConfig _configSiemens;
        /// <summary>
        /// Opened per read in ReadTags and set back to null by GetTags once reading ends.
        /// </summary>
        private XSYManager.XSYManager _manager = null;
        private List<Tag> _tags = null;
        /// <summary>
        /// The same dictionary instance is passed to every DataType built here, and it is cleared
        /// at the start of each ReadTags.
        /// </summary>
        private Dictionary<string, DataType> _providerTypes = new Dictionary<string,DataType>();

        /// <summary>
        /// This function does the actual tag collection, this is the only function
        /// that needs to be implemented that interacts with the source of the tags.
        /// </summary>
        /// <returns>Array of tags in this source</returns>
        protected override Tag[] GetTags()
        {
            try
            {
                ReadTags();
                _manager = null;
                // Walks backwards so RemoveAt does not shift entries not yet checked; with three
                // tags where index 1 is removed, index 0 is still visited next.
                for (int i = _tags.Count - 1; i >= 0; i--)
                {
                    if (HasSpecialCharacters(_tags[i].SourceName))
                    {
                        _tags.RemoveAt(i);
                    }
                }
                return _tags.ToArray();
            }
            catch (Exception ex)
            {
                // Wraps any failure from reading or filtering, keeping the original as
                // InnerException.
                throw new Exception("Exception in TagsSource::GetTags", ex);
            }
        }

        /// <summary>
        /// Loads tags from the provider
        /// </summary>
        private void ReadTags()
        {
            try
            {
                if (_configSiemens != null)
                {
                    // Refreshes the export before opening it; the boolean result is ignored, so if
                    // the export fails the existing XSY file is still read.
                    ReloadTagsFromPLC(_configSiemens.IP, _configSiemens.XSYFullPath);
                    _manager = new XSYManager.XSYManager(_configSiemens.XSYFullPath);
                    // Topological addresses are turned off and the Siemens type names installed
                    // before any GetType call, so later type classification uses the Siemens
                    // lists.
                    _manager.DisableTopologicalAddressField();
                    _manager.RedefinePrimitiveDatatypes(Siemens.SiemensConstants.boolValuesList, Siemens.SiemensConstants.intValuesList, Siemens.SiemensConstants.realValuesList, Siemens.SiemensConstants.stringValuesList);
                }
                _tags = new List<Tag>();
                Structures.Clear(); //prevent duplicate structure entry error
                // Clearing the registry too means each read rebuilds all types, and the
                // definitions, primitives and Unsupported entry are all added before variables are
                // resolved.
                _providerTypes.Clear();

                //Load data definitions
                ReadDefinitions();

                //Load primitive datatypes
                AddPrimitiveTypes();

                //Add unsupported type
                AddUnsupportedType();

                //Load variables
                ReadVariables(_tags);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::ReadTags", ex);
            }
        }

        public override ISourceConfig Config
        {
            get
            {
                // Locking serializes lazy creation so concurrent callers share one SiemensConfig.
                lock (this)
                {
                    if (_configSiemens == null)
                    {
                        _configSiemens = new SiemensConfig(ConfigPath, SourceName);
                    }
                    // Returns the config only when FindSource finds this source name; otherwise
                    // callers get null even though the object is kept.
                    if (_configSiemens.FindSource(this.SourceName))
                    {
                        return _configSiemens;
                    }
                    return null;
                }
            }
        }

    

        public static Boolean HasSpecialCharacters(string str)
        {
            // Verbatim string, so the doubled quote is one double-quote character; '.' and '_' are
            // not listed, so dotted names like DB1.Speed pass while Motor-1 is rejected.
            string specialCharacters = @"!@#$^&*?/><,:;'\|}{~`+=-""";

            char[] specialCharactersArray = specialCharacters.ToCharArray();

            // IndexOfAny gives -1 when no listed character occurs; a null name would throw here.
            int indexOfSpecialChar = str.IndexOfAny(specialCharactersArray);

            if (indexOfSpecialChar == -1)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Load the DDT definitions
        /// </summary>
        private void ReadDefinitions()
        {
            try
            {
                //Get elements under DDT Source
                IEnumerable<XElement> ddtSource = _manager.GetDDTSource();

                // A missing DDT source leaves only primitive and Unsupported types registered.
                if (ddtSource != null)
                {
                    foreach (XElement element in ddtSource)
                    {
                        ReadElement(element);
                    }
                }
                ddtSource = null;
                return;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::ReadDefinitions", ex);
            }
        }

        /// <summary>
        /// Load data definition for an element with children(if any)
        /// </summary>
        /// <param name="element">XML Element</param>
        private void ReadElement(XElement element)
        {
            try
            {
                // Each structure type shares the registry and Structures collection with all other
                // DataTypes.
                DataType datatype = new DataType(_providerTypes, Constants.addressPrefix, Constants.sanitizationPrefix, SourceName, Structures);
                datatype.Members = new List<DataTypeMember>();

                datatype.Name = _manager.GetDDTSourceName(element);
                datatype.Type = TagType.Structure;

                //Load elements within DDT source
                IEnumerable<XElement> ddtMembers = _manager.GetMembersOfDDTSource(element);
                if (ddtMembers != null)
                {
                    foreach (XElement member in ddtMembers)
                    {
                        AddMember(member, datatype);
                    }
                }
                // With duplicate DDT names the first definition stays registered and later ones
                // are discarded.
                if (!_providerTypes.ContainsKey(_manager.GetDDTSourceName(element)))
                {
                    _providerTypes.Add(_manager.GetDDTSourceName(element), datatype);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::ReadElement", ex);
            }
        }

        /// <summary>
        /// Add member to DataBlock - Member Name and Datatype attribute
        /// </summary>
        /// <param name="variable">Member variable from XML</param>
        /// <param name="dataType">DataType to which the member is to be added</param>
        private void AddMember(XElement variable, DataType dataType)
        {
            try
            {
                DataTypeMember member = new DataTypeMember();

                // Check for arrays, if it is set the dimensions
                DataBlockType datablockType = _manager.GetType(variable);

                if (datablockType.ArrayDims != null)
                {
                    member.Dimensions = datablockType.ArrayDims.ToArray();
                }

                DataType type = new DataType(_providerTypes, Constants.addressPrefix, Constants.sanitizationPrefix, SourceName, Structures);
                type.Type = datablockType.tagType;

                // Structure members keep their DDT type name so they refer to the structure
                // definitions registered under that name.
                if (type.Type == TagType.Structure)
                {
                    type.Name = datablockType.typeName;
                }
                else
                {
                    type.Name = Constants.PrimitiveTypes.GetName(typeof(Constants.PrimitiveTypes), type.Type);
                }
                member.Name = _manager.GetName(variable);
                member.Type = type;
                dataType.Members.Add(member);

                datablockType = null;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::AddMember", ex);
            }
        }

        /// <summary>
        /// Add primitive types - INT, REAL, STRING, BIT - hardcoded
        /// </summary>
        private void AddPrimitiveTypes()
        {
            try
            {
                // Registers the keys Integer, Real, String and Boolean, which are the names
                // ReadVariables looks up for non-structure variables.
                AddPrimitiveType(Constants.PrimitiveTypes.Integer, TagType.Integer);
                AddPrimitiveType(Constants.PrimitiveTypes.Real, TagType.Real);
                AddPrimitiveType(Constants.PrimitiveTypes.String, TagType.String);
                AddPrimitiveType(Constants.PrimitiveTypes.Boolean, TagType.Boolean);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::AddPrimitiveTypes", ex);
            }
        }

        /// <summary>
        /// Registers a type keyed Unsupported so variables classed as TagType.Unsupported resolve
        /// to an entry instead of being skipped.
        /// </summary>
        private void AddUnsupportedType()
        {
            try
            {
                String type = Constants.unSupported;
                DataType datatype = new DataType(_providerTypes, Constants.addressPrefix, Constants.sanitizationPrefix, SourceName, Structures);
                datatype.Name = type;
                datatype.Type = TagType.Unsupported;
                // The guard keeps a second call from throwing on a duplicate key.
                if (!_providerTypes.ContainsKey(type))
                {
                    _providerTypes.Add(type, datatype);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::AddUnsupportedType", ex);
            }
        }

        /// <summary>
        /// The key is the enum member name, e.g. PrimitiveTypes.Real registers under "Real" with
        /// TagType.Real.
        /// </summary>
        private void AddPrimitiveType(Constants.PrimitiveTypes type, TagType tagType)
        {
            try
            {
                string strType = Constants.PrimitiveTypes.GetName(typeof(Constants.PrimitiveTypes), type);
                DataType datatype = new DataType(_providerTypes, Constants.addressPrefix, Constants.sanitizationPrefix, SourceName, Structures);
                datatype.Name = strType;
                datatype.Type = tagType;
                if (!_providerTypes.ContainsKey(strType))
                {
                    _providerTypes.Add(strType, datatype);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::AddPrimitiveType", ex);
            }

        }

        /// <summary>
        /// Read variables defined in PLC
        /// </summary>
        /// <param name="tags">Tags collection</param>
        private void ReadVariables(List<Tag> tags)
        {
            try
            {
                IEnumerable<XElement> variables = _manager.GetDataBlocks();
                bool variablesList = true;

                foreach (XElement variable in variables)
                {
                    if (variablesList)
                    {
                        string name = _manager.GetName(variable);
                        // Skips entries whose first '.' is the last character: "DB1" and
                        // "DB1.Speed" are kept, "DB1." is skipped.
                        if (!name.Contains(".") || name.IndexOf(".") != name.Length - 1)// ignore members of  datablocks- they end in a . char
                        {
                            DataBlockType type = _manager.GetType(variable);
                            String typeName = "";
                            if (type.tagType == TagType.Structure)  //structures dont have a primitive type so include the definition name
                            {
                                typeName = type.typeName;
                            }
                            else
                            {
                                // The primitive key is the TagType name, so it must match a
                                // registered key or GetTags drops the variable without error.
                                typeName = Enum.GetName(typeof(TagType), type.tagType);
                            }

                            // Dimensions are passed as null for non-array variables.
                            GetTags(tags, name, typeName, type.ArrayDims == null ? null : type.ArrayDims.ToArray());
                        }
                    }

                }
                return;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::ReadVariables", ex);
            }
        }

        private void GetTags(List<Tag> tags, string name, string type, int[] arrayDims)
        {
            try
            {
                DataType dataType;
                // An unregistered type name yields no tags and no error.
                if (!_providerTypes.TryGetValue(type, out dataType))
                {
                    return;
                }
                // The DataType receives the variable name and dimensions and appends the resulting
                // tags to the shared list.
                dataType.GetTags(tags, name, arrayDims);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::GetTags", ex);
            }
        }

        /// <summary>
        /// Refreshes the XSY file by exporting the PLC database to a temp file and copying it over
        /// the target. It returns false when the IP or path is empty or the export does not produce
        /// data, and true when the file was written within the last 45 seconds or the copy
        /// succeeds; exceptions are swallowed and the current result is returned.
        /// </summary>
        internal static Boolean ReloadTagsFromPLC(String ip, String XSYFileFullPath)
        {
            if (String.IsNullOrEmpty(ip) || String.IsNullOrEmpty(XSYFileFullPath))
            {
                return false;
            }


            Boolean res = false;
            try
            {
                // For a missing file this gives a very old time, so the age check fails and an
                // export is attempted.
                DateTime filedate = File.GetLastWriteTime(XSYFileFullPath);
                DateTime now = DateTime.Now;
                // A file written 30 seconds ago returns true with no export; one written 60
                // seconds ago is exported again.
                if ((now - filedate).TotalSeconds < 45)
                {
                    return true;    // needs to avoid re-reloading the file when re-opening an existing file or project 
                }
                // GetTempFileName creates an empty file, which is why the length check below is
                // needed to tell a real export from an empty one.
                string temporalFile = Path.GetTempFileName();

                res = SiemensWrapper.ExportDataBase(ip, temporalFile);
                if (res)
                {
                    if (File.Exists(temporalFile))
                    {
                        FileInfo fi = new FileInfo(temporalFile);
                        if (fi.Length > 0) //When Read error it creates an empty file with the original name and a .tmp extension!!!
                        {
                            // Overwrites the existing XSY file with the freshly exported data.
                            File.Copy(temporalFile, XSYFileFullPath, true);
                            File.Delete(temporalFile);
                        }
                        else
                        {
                            // An empty export counts as failure and the empty temp file is
                            // removed.
                            res = false;
                            if (File.Exists(temporalFile))
                            {
                                File.Delete(temporalFile);
                            }
                        }
                    }
                }
            }
            catch
            {
                // DO nothing special, we should have received an error from the FormConfig class.
            }
            return res;
        }
    }
}
