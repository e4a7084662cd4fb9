using System;
using System.Collections.Generic;
using System.Linq;
using TagSourceLibrary;
using TagSourceLibrary.Config;
using TagSourceLibrary.Data;
using TagSourceLibrary.PLC;

namespace ADPROTagProvider
{
    /// <summary>
    /// Contains methods to get a list of tags from a source
    /// </summary>
    public class TagsSource : TagsSourceBase
    {
        /// <summary>
        /// Use this to see all the members of Provider/ Driver.
        /// </summary>
        private Dictionary<string, DataType> _providerTypes = new Dictionary<string, DataType>();

        /// <summary>
        /// Holds the source's configuration settings.
        /// </summary>
        private ADPROConfig _config = null;

        /// <summary>
        /// P Series Valid tags read from CSV file and stored in list.
        /// </summary>
        private List<Tag> _tags = new List<Tag>();

        /// <summary>
        /// Stores CSV file path.
        /// </summary>
        private string csvFilePathCache;

        /// <summary>
        /// Reads the tags from the source and returns them.
        /// </summary>
        /// <returns></returns>
        protected override Tag[] GetTags()
        {
            try
            {
                // The cache is rebuilt on every call, so CSV edits show on the next request.
                // ToArray hands out a copy of the list.
                UpdateCachedTags();
                return _tags.ToArray();
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::GetTags", ex);
            }

        }

        /// <summary>
        /// Parses the source CSV read all the variables.
        /// Adds all the tags recursively starting with the variables.
        /// </summary>
        private void UpdateCachedTags()
        {
            try
            {
                // The list is cleared first, so a failed read leaves no tags from an earlier read
                // behind.
                _tags = new List<Tag>();
                // The cast holds because Config only ever creates an ADPROConfig.
                string csvFilePath = (Config as ADPROConfig).FullPathSourceFile;
                csvFilePathCache = csvFilePath;
                VariableReader variableReader = new VariableReader(SourceName, Structures);
                Dictionary<string, Variable> variables = variableReader.ReadCSVFile(csvFilePath);
                // Provider types must be loaded before GetTags(variables), which looks up each
                // variable's type name in them.
                _providerTypes = variableReader.GetProviderTypes();
                _tags = GetTags(variables);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::ReadTags", ex);
            }
        }

        internal List<Tag> GetTags(Dictionary<string, Variable> variables)
        {
            List<Tag> returnTags = new List<Tag>();
            try
            {
                foreach (KeyValuePair<string, Variable> item in variables)
                {
                    DataType type;
                    // Variables whose type name is not among the provider types are skipped
                    // without error and give no tags.
                    if (this._providerTypes.TryGetValue(item.Value.DataType.Name, out type))
                    {
                        type.GetTags(returnTags, item.Value.Name, item.Value.Dimensions);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::GetTags", ex);
            }
            return returnTags;
        }


        /// <summary>
        /// Holds the source's configuration. 
        /// </summary>
        public override ISourceConfig Config
        {
            get
            {
                // The lock makes concurrent first reads create a single ADPROConfig.
                lock (this)
                {
                    if (_config == null)
                        _config = new ADPROConfig(ConfigPath, SourceName);
                    return _config;
                }
            }
        }
    }
}
