/*
 * Builds the tag list for this source from a CSV file. GetTags calls ReadTags, which loads every
 * row through CsvManager from the path in the Koyo config. Each row that has a driver address is
 * expanded into tags by a new DataType. Config is created on first use, so the path comes from
 * that lazily built config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TagSourceLibrary;
using TagSourceLibrary.PLC;
using TagSourceLibrary.Data;
using CSVManager;

namespace KoyoTagProvider
{
	public class TagsSource : TagsSourceBase
	{
		private CsvManager _csvManager;
		private List<Tag> _tags;
		private List<DataBlockType> _dataTags;
		private KoyoConfig _config;
		private string csvFilePathCache;
		private Dictionary<string, DataType> _providerTypes = new Dictionary<string, DataType>();
	
		#region Members
		
		protected override TagSourceLibrary.Data.Tag[] GetTags()
		{
			try
			{
				ReadTags();
				// The manager is released once the tags are built, so each later call reads the
				// file again through a new manager.
				_csvManager = null;
				return _tags.ToArray();
			}
			catch(Exception ex)
			{
				throw new Exception("Exception in TagsSource::GetTags", ex);
			}
		}

		/// <summary>
		/// Reads defined tags from a CSV file 
		/// </summary>
		private void ReadTags()
		{
			try
			{
				_tags = new List<Tag>();
				_csvManager = new CsvManager(((KoyoConfig)Config).FullPathSourceFile);
				_dataTags = _csvManager.GetData();
				csvFilePathCache = ((KoyoConfig)Config).FullPathSourceFile;
				foreach(var data in _dataTags)
				{
					GetTags(_tags, data);
				}
				_dataTags = null;
			}
			catch(Exception ex)
			{
				throw new Exception("Exception in TagsSource::ReadTags", ex);
			}
		}

		private void GetTags(List<Tag> tags, DataBlockType data)
		{
			try
			{
				// Rows with a null or empty driver address add no tags and are skipped without
				// error.
				if(!String.IsNullOrEmpty(data.DriverAddress))
				{
					var dataType = new DataType(null, Constants.addressPrefix, Constants.sanitizationPrefix, SourceName, null);
					dataType.Type = data.Type;
					dataType.GetTags(tags, data.DriverAddress, null);
				}
			}
			catch(Exception ex)
			{
				throw new Exception("Exception in TagsSource::GetTags", ex);
			}
		}

		public override ISourceConfig Config
		{
			get
			{
				lock(this)
				{
					// Built only on first access; the lock keeps two concurrent first reads from
					// creating two configs.
					if(_config == null)
					{
						_config = new KoyoConfig(this.ConfigPath, SourceName);
					}
					return _config;
				}
			}
		}

		#endregion
	}

}
