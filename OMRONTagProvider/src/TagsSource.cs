/*
 * Builds the tag list for a PLC source by connecting to the controller, collecting its data type
 * definitions and variables, and returning them as an array. GetTags drives ReadTags, which clears
 * the manager cache and the type dictionary, reads definitions into _providerTypes and Structures,
 * adds primitive types, then reads variables against that dictionary. Each step wraps failures in
 * an Exception naming its method, so the root error sits in the inner exception chain.
 */
using System;
using System.Collections.Generic;
using TagSourceLibrary;
using TagSourceLibrary.Data;
using TagSourceLibrary.PLC;


namespace OMRONTagProvider
{
	internal class TagsSource : TagsSourceBase
	{
		private OMRONConfig _config;
		private List<Tag> _tags;
		private Dictionary<string, DataType> _providerTypes = new Dictionary<string, DataType>();
		private OMRONManager _manager;


		public TagsSource()
		{ }

		public override ISourceConfig Config
		{
			get
			{
				lock (this)
				{
					// The config is built once and reused; the lock keeps concurrent callers from
					// creating two instances.
					if (_config == null)
					{
						_config = new OMRONConfig(ConfigPath, SourceName);
					}

					// Returns null, not the config, when SourceName is not found in it.
					if (_config.FindSource(SourceName))
					{
						return _config;
					}
				}

				return null;
			}
		}

		protected override Tag[] GetTags()
		{
		    try
		    {
                ReadTags();
				// Dropping the manager after each read means the next GetTags builds and connects
				// a new one.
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
                    _manager = new OMRONManager(_config.IP, _config.PLCModel);
                    // A false result from Connect becomes a TimeoutException, which ReadTags then
                    // wraps.
                    if (_manager.Connect(2500) == false)
                    {
                        throw new TimeoutException("Unable to connect to PLC");
                    }
                }

                _manager.ClearCache();

                _tags = new List<Tag>();
                // Cleared so types from an earlier read do not carry over into this one.
                _providerTypes.Clear();

                ReadDefinitions();

                // Runs after ReadDefinitions, so a definition with the same name as a primitive
                // keeps its entry.
                AddPrimitiveTypes();

                Structures.Clear();
                ReadVariables(_tags, _config.SystemTags);
            }
		    catch (Exception ex)
		    {
		        throw new Exception("Exception in TagsSource::ReadTags", ex);
		    }
        }

		private void ReadDefinitions()
		{
		    try
		    {
                List<String> tags = _manager.GetAllTags(_config.SystemTags);
		        _manager.GetAllDatatypes(tags, _providerTypes,
		            Constants.addressPrefix,
		            Constants.sanitizationPrefix,
		            SourceName,
		            Structures);
            }
		    catch (Exception ex)
		    {
		        throw new Exception("Exception in TagsSource::ReadDefinitions", ex);
		    }
        }

		private void ReadVariables(List<Tag> tags, bool importSystemTags)
		{
		    try
		    {
		        List<string> tagnames = _manager.GetAllTags(_config.SystemTags);
                _manager.ReadVariables(tags, tagnames, _providerTypes, SourceName, Structures);
			    _manager.FixCommUrlArrayFormat(tags);
            }
		    catch (Exception ex)
		    {
		        throw new Exception("Exception in TagsSource::ReadVariables", ex);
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
			catch(Exception ex)
			{
				throw new Exception("Exception in TagsSource::AddPrimitiveTypes", ex);
			}
		}

		private void AddPrimitiveType(Constants.PrimitiveTypes type, TagType tagType)
		{
			try
			{
				// The enum member name is the dictionary key; for example Integer gives the key
				// "Integer".
				string name = Enum.GetName(typeof(Constants.PrimitiveTypes), type);

				DataType datatype = new DataType(_providerTypes,
					Constants.addressPrefix,
					Constants.sanitizationPrefix,
					SourceName,
					Structures);
				datatype.Name = name;
				datatype.Type = tagType;

				if (!_providerTypes.ContainsKey(name))
				{
					_providerTypes.Add(name, datatype);
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Exception in TagsSource::AddPrimitiveType", ex);
			}
		}
	}
}
