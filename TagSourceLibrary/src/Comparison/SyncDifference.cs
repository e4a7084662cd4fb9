/*
 * Holds one tag difference found during synchronization: the studio tag name, its DifferenceType,
 * the old value as one string, the new value as a string array, and the provider source.
 */
using System;
using TagSourceLibrary.Data;

namespace TagSourceLibrary.Comparison
{
    public class SyncDifference
    {
        private string _studioTagName;
        private DifferenceType _difference;
        private string _oldValue;
        private string[] _newValue;
        private string _source;

        public SyncDifference()
        {
        }

        /// <summary>
        /// The provider source name comes first here but is read back through ProviderSourceName,
        /// and the parameterless constructor leaves every field null or default.
        /// </summary>
        public SyncDifference(string providerSourceName, string studioTagName, DifferenceType difference,
            string oldValue, string[] newValue)
        {
            _studioTagName = studioTagName;
            _difference = difference;
            _oldValue = oldValue;
            _newValue = newValue;
            _source = providerSourceName;
        }

		public string StudioTagName
        {
			get { return _studioTagName; }
		}

		public DifferenceType Difference
        {
			get { return _difference; }
		}

        public string OldValue
        {
			get { return _oldValue; }
		}

        public string[] NewValue
        {
			get { return _newValue; }
		}

        public string ProviderSourceName
        {
            get { return _source; }
        }
    }
}
