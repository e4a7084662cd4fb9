/*
 * Builds the tag list for a Zallanex source from an XSY symbol file. GetTags opens the file
 * through an XSYManager and then registers types by name into _providerTypes in a fixed order: DDT
 * structures from the file, then the four primitive types, then the Unsupported type. Each is
 * added only when its name isn't already taken. Each data block variable, filtered by its HMI flag
 * when HMIOnly is set, is then looked up by type name and expanded into tags by the matching
 * DataType. The manager lives for one read, and the type dictionary and structure list are cleared
 * at the start of each read.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using TagSourceLibrary;
using TagSourceLibrary.Config;
using TagSourceLibrary.Data;
using TagSourceLibrary.PLC;
using System.Xml.Linq;
using XSYManager;
using BrivoVia;

namespace BrivoVia
{
    public class TagsSource : TagsSourceBase
    {
        #region TagsSourceBase Methods

        protected override Tag[] GetTags()
        {
            try
            {
                ReadTags();

                // The manager is only needed during ReadTags, so it is released before the tags
                // are returned.
                _manager = null;

                return _tags.ToArray();
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::GetTags", ex);
            }
        }


        private void ReadTags()
        {
            try
            {
                if (_config != null)
                {
                    // _config is only assigned by the Config getter, so the manager is created
                    // here only after that getter has run at least once.
                    _manager = new XSYManager.XSYManager((Config as ZallanexConfig).FullPathSourceFile);
                }
                _tags = new List<TagSourceLibrary.Data.Tag>();
                // Both collections persist across calls on this instance, so they are emptied
                // before each read to avoid keeping types from an earlier read.
                Structures.Clear();
                _providerTypes.Clear();

                // DDTs are registered first, so a DDT whose name matches a primitive or the
                // Unsupported key keeps that key. ReadVariables runs last because it resolves each
                // variable's type by name from the filled dictionary.
                ReadDefinitions();
                AddPrimitiveTypes();
                AddUnsupportedType();
                ReadVariables(_tags);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::ReadTags", ex);
            }
        }
        
        /// <summary>
        /// Creates the config lazily under a lock on this instance, and returns null instead of the
        /// config when FindSource doesn't find SourceName.
        /// </summary>
        public override ISourceConfig Config
        {
            get
            {
                lock (this)
                {
                    if (_config == null)
                    {
                        _config = new ZallanexConfig(ConfigPath, SourceName);
                    }
                    if (_config.FindSource(SourceName))
                    {
                        return _config;
                    }
                    return null;
                }
            }
        }

        #endregion

        private void ReadDefinitions()
        {
            try
            {

                // A null collection from the manager registers no structures.
                IEnumerable<XElement> DDTSourceCollection = _manager.GetDDTSource();
                if (DDTSourceCollection != null)
                {
                    foreach (XElement DDTSource in DDTSourceCollection)
                    {
                        ReadElement(DDTSource);
                    }
                }
                DDTSourceCollection = null;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::ReadDefinitions", ex);
            }
        }
        
        private void ReadElement(XElement element)
        {
            try
            {
                // Every DataType built here and below receives the same _providerTypes dictionary
                // instance and the same Structures list.
                DataType dataType = new DataType(_providerTypes, Constants.addressPrefix, Constants.sanitizationPrefix,
                        SourceName, Structures);
                dataType.Members = new List<DataTypeMember>();
                dataType.Name = _manager.GetDDTSourceName(element);
                dataType.Type = TagType.Structure;

                IEnumerable<XElement> cellCollection = _manager.GetMembersOfDDTSource(element);

                if (cellCollection != null)
                {
                    foreach (XElement cell in cellCollection)
                    {
                        AddMember(cell, dataType);
                    }                    
                }

                //We can have a DDTSource called as Day and as well as DataType Day since types don't know how to 
                //distinguish so we are adding just by name. In zallanex Version 11.11 we have Day Type defined in 
                //DataTypes and not in DDT Source so while looking for DataType by name we used to get a error
                //because for DataType Day we already have a DDTSource with name Day added in the dictionary.
                //Hence adding by checking if name already exist inside dictionary.
                if (!_providerTypes.ContainsKey(_manager.GetDDTSourceName(element)))
                {
                    _providerTypes.Add(_manager.GetDDTSourceName(element), dataType);
                }                
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::ReadElement", ex);
            }
        }

        private void AddMember(XElement variable, DataType dataType)
        {
            try
            {
                DataTypeMember member = new DataTypeMember();

                // Array dimensions are copied into the member only when the type reports them;
                // otherwise the member's Dimensions are left as constructed.
                DataBlockType type = _manager.GetType(variable);

                if(type.ArrayDims != null)
                {
                    member.Dimensions = type.ArrayDims.ToArray();
                }

                DataType memberDataType = new DataType(_providerTypes, Constants.addressPrefix, Constants.sanitizationPrefix,
                        SourceName, Structures);
                memberDataType.Type = type.tagType;

                // Members name their type the same way ReadVariables does: structures by their DDT
                // type name, everything else by the TagType name. So TagType.Real becomes "Real",
                // which matches the key that AddPrimitiveType registers.
                if (memberDataType.Type == TagType.Structure)
                {
                    memberDataType.Name = type.typeName;
                }
                else
                {
                    memberDataType.Name = Enum.GetName(typeof(TagType), memberDataType.Type);
                }

                member.Name = _manager.GetName(variable);
                member.Type = memberDataType;
                dataType.Members.Add(member);

                type = null;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::AddMember", ex);
            }
        }

  
        private void AddPrimitiveTypes()
        {
            try
            {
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

        private void AddUnsupportedType()
        {
            try
            {
                
                String name = Constants.unSupported;
                DataType dataType = new DataType(_providerTypes, Constants.addressPrefix,
                    Constants.sanitizationPrefix, SourceName, Structures);
                dataType.Name = name;
                dataType.Type = TagType.Unsupported;
                // This key is also what ReadVariables produces for a variable of
                // TagType.Unsupported, since the enum name is "Unsupported".
                if (!_providerTypes.ContainsKey(name))
                {
                    _providerTypes.Add(name, dataType);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::AddUnsupportedType", ex);
            }
        }

        private void AddPrimitiveType(Constants.PrimitiveTypes type, TagType tagType)
        {
            try
            {
                // The key is the PrimitiveTypes name: PrimitiveTypes.Integer gives "Integer", the
                // same text Enum.GetName yields for TagType.Integer in ReadVariables and
                // AddMember.
                String name = Enum.GetName(typeof(Constants.PrimitiveTypes), type);
                DataType dataType = new DataType(_providerTypes, Constants.addressPrefix,
                    Constants.sanitizationPrefix, SourceName, Structures);
                dataType.Name = name;
                dataType.Type = tagType;
                if (!_providerTypes.ContainsKey(name))
                {
                    _providerTypes.Add(name, dataType);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::AddPrimitiveType", ex);
            }
        }

        private void ReadVariables(List<Tag> tags)
        {
            try
            {
                IEnumerable<XElement> variablesCollection = _manager.GetDataBlocks();
                Boolean readAllFields = true;
                foreach (XElement variable in variablesCollection)
                {
                    // readAllFields starts true and is only recomputed in HMI-only mode. Without
                    // that mode every variable is read; with it, each variable's own HMI status
                    // decides.
                    if (_config.HMIOnly)
                    {
                        readAllFields = _manager.CheckHMIStatus(variable);
                    }

                    if (readAllFields == true)
                    {
                        String name = _manager.GetName(variable);
                        // Variables with a null or empty name are skipped.
                        if (!String.IsNullOrEmpty(name))
                        {
                            DataBlockType dataType = _manager.GetType(variable);
                            
                            String typeName = "";
                            
                            if(dataType.tagType == TagType.Structure)
                            {
                            	typeName = dataType.typeName;
                            }
                            else
                            {
                               typeName = Enum.GetName(typeof(TagType), dataType.tagType);
                            }
                            // The same naming rule as AddMember: structures are looked up by DDT
                            // type name, other types by their TagType name.
                            GetTags(tags, name, typeName, dataType.ArrayDims == null ? null:dataType.ArrayDims.ToArray());
                        }
                    }
                }


            }
            catch (Exception tagSrcEx)
            {
                throw new Exception("Exception in TagsSource::ReadVariables", tagSrcEx);
            }
        }

        private void GetTags(List<Tag> tags, String name, String type, Int32[] arrayDims)
        {
            try
            {
                DataType dataType;
                
                // A variable whose type name has no registered DataType is skipped without error.
                if (!_providerTypes.TryGetValue(type, out dataType))
                {
                    return;
                }
                
                // The matched type receives the shared list together with the variable name and
                // dimensions, so tags accumulate in the list passed down from ReadTags.
                dataType.GetTags(tags, name, arrayDims);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::GetTags", ex);
            }
        }

        /// <summary>
        /// Assigned lazily by the Config getter.
        /// </summary>
        private ZallanexConfig _config;

        /// <summary>
        /// Non-null only from the start of ReadTags until GetTags releases it.
        /// </summary>
        private XSYManager.XSYManager _manager;

        private List<Tag> _tags;

        /// <summary>
        /// Registry of the known types by name; the first registration of a name wins.
        /// </summary>
        private Dictionary<String, DataType> _providerTypes = new Dictionary<String, DataType>();
    }
}
