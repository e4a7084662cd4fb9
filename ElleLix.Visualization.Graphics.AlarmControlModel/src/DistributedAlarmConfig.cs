using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using ElleLix.Visualization.Graphics.MAContractsLib;

namespace ElleLix.Visualization.Graphics.AlarmControlModel
{
    /// <summary>
    /// Distributed alarm configuration, read distribute configuration file
    /// </summary>
    internal class DistributedAlarmConfig : IDisposable
    {
        /// <summary>
        /// The file path.
        /// </summary>
        private string filePath;

        /// <summary>
        /// The dic mapping.
        /// </summary>
        private Dictionary<string, DistributeAlarmConfigData> mapping = new Dictionary<string, DistributeAlarmConfigData>(StringComparer.CurrentCultureIgnoreCase);

        /// <summary>
        /// The last write time.
        /// </summary>
        private DateTime lastWriteTime = DateTime.MinValue;

        /// <summary>
        /// The ini file size.
        /// </summary>
        private long fileSize = -1;

        /// <summary>
        /// The mapping lock.
        /// </summary>
        private object mappingLock = new object();

        /// <summary>
        /// Determines whether the dispose is called.
        /// </summary>
        private bool disposedValue = false;

        /// <summary>
        ///  Initializes a new instance of the <see cref="DistributedAlarmConfig" /> class.
        /// </summary>
        /// <param name="filePath">
        /// The file path.
        /// </param>
        public DistributedAlarmConfig(string filePath)
        {
            this.filePath = filePath;
        }

        /// <summary>
        /// Get Private Profile String from .INI file
        /// </summary>
        /// <param name="appName">
        /// The section name
        /// </param>
        /// <param name="keyName">
        /// The key name
        /// </param>
        /// <param name="defaultValue">
        /// The default value
        /// </param>
        /// <param name="returnedString">
        /// The return string value
        /// </param>
        /// <param name="size">
        /// The buffer size
        /// </param>
        /// <param name="fileName">
        /// The Configuration file name
        /// </param>
        /// <returns>
        ///  the number of characters copied to the buffer, not including the terminating null character. 
        /// </returns>
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "0")]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "1")]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "2")]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "3")]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "5")]
        [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass")]
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
        private static extern uint GetPrivateProfileString(string appName, string keyName, string defaultValue, [Out] StringBuilder returnedString, uint size, string fileName);

        /// <summary>
        /// Deconstructor
        /// </summary>
        ~DistributedAlarmConfig()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Method to dispose all managed and unmanaged resourse.
        /// </summary>
        /// <param name="disposing">
        ///  Parameter is true if called within the Dispose method, otherwise false.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the cached entries are released; disposedValue makes a second call a no-op.
            if (!this.disposedValue)
            {
                this.mapping.Clear();
                this.disposedValue = true;
            }
        }

        /// <summary>
        /// Clean the resourse.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Get the mapping data
        /// </summary>
        /// <param name="keyName">
        /// the distribute alarm server
        /// </param>
        /// <returns>
        /// the distribute alarm config data
        /// </returns>
        internal DistributeAlarmConfigData GetMappingData(string keyName)
        {
            // The lock covers both the change check and the cache fill, so one thread cannot clear
            // the cache while another is adding to it.
            lock (this.mappingLock)
            {
                bool configFileExisted = CheckFileExistedAndUpdateIfChanged();
                if (configFileExisted)
                {
                    return this.GetContent(keyName);
                }
                else
                {
                    // A missing or unreadable file yields a fresh empty data object, and it is not
                    // cached.
                    return new DistributeAlarmConfigData();
                }
            }
        }

        /// <summary>
        /// check if files changed.
        /// </summary>
        /// <param name="currentFileSize">
        /// current file size.
        /// </param>
        /// <param name="currentModifiedTime">
        /// current file modified time.
        /// </param>
        /// <returns>
        /// if file changed.
        /// </returns>
        private bool IsFileChanged(out long currentFileSize, out DateTime currentModifiedTime)
        {
            try
            {
                if (!File.Exists(this.filePath))
                {
                    currentFileSize = -1;
                    currentModifiedTime = DateTime.MinValue;
                    // A file that is gone counts as a change only if it was seen before (fileSize
                    // >= 0), so a file that never existed does not clear the cache on every call.
                    return fileSize >= 0;
                }

                FileInfo fileinfo = new FileInfo(this.filePath);
                currentFileSize = fileinfo.Length;
                // UTC is stored and compared, so a time-zone or daylight-saving shift does not
                // look like a change.
                currentModifiedTime = fileinfo.LastWriteTimeUtc;

                // A new size or a new write time drops the whole cache; entries are then re-read
                // per server name on demand.
                if (currentFileSize != this.fileSize || currentModifiedTime != this.lastWriteTime)
                {
                    return true;
                }

                return false;
            }
            catch
            {
                // Any I/O failure is reported as a change with size -1, so the cache is cleared
                // and the file is treated as missing.
                currentFileSize = -1;
                currentModifiedTime = DateTime.MinValue;
                return true;
            }
        }

        /// <summary>
        /// Check file existed make sure it is up to date
        /// </summary>
        /// <returns>
        /// if the file was existent and up to date
        /// </returns>
        private bool CheckFileExistedAndUpdateIfChanged()
        {
            long currentFileSize;
            DateTime currentModifiedTime;

            // The new size and time are stored before returning, so the next call compares against
            // this state.
            if (this.IsFileChanged(out currentFileSize, out currentModifiedTime))
            {
                mapping.Clear();
                this.lastWriteTime = currentModifiedTime;
                this.fileSize = currentFileSize;
            }

            // True only when the file exists; the -1 size from a missing file or a failed check
            // means absent.
            return currentFileSize >= 0;
        }

        /// <summary>
        /// Get the content of one key name
        /// </summary>
        /// <param name="key">
        /// the distribute alarm server
        /// </param>
        /// <returns>
        /// the distribute alarm config data.
        /// </returns>
        private DistributeAlarmConfigData GetContent(string key)
        {
            // Entries are cached per server name, case-insensitive under the current culture. A
            // name with no providers is cached too, with null Metadata and null QueryString.
            if (this.mapping.ContainsKey(key))
            {
                return this.mapping[key];
            }

            var data = new DistributeAlarmConfigData();

            // Order matters: QueryString is built from the Metadata just read.
            data.Metadata = GetProviderStrs(key, this.filePath);

            data.QueryString = GetQueryString(data.Metadata);

            if (!this.mapping.ContainsKey(key))
            {
                this.mapping.Add(key, data);
            }
            else
            {
                this.mapping[key] = data;
            }

            return data;
        }

        /// <summary>
        /// Retrieve the multiple strings of sectionName section with keyname of provider in alarm_distributed.ini
        /// provider must be appended to the key name, counting starts with 1 For example provider1, provider2...
        /// Once any provider is failed to get , we stop counting and return with whatever value we could find so far , providing atleast
        /// one values was retreived successfully.
        /// </summary>
        /// <param name="sectionName">
        /// the distribute server name
        /// </param>
        /// <param name="configFilePath">
        /// the distribute configuration file path
        /// </param>
        /// <returns>
        /// Returns the string retrieved otherwise returns null.
        /// </returns>
        private static string[] GetProviderStrs(string sectionName, string configFilePath)
        {
            // Reads the keys Provider1, Provider2 and so on from the section named after the
            // server, and stops at the first key that is missing, empty or throws. With Provider1
            // and Provider2 set and Provider3 missing, Provider4 is never read.
            bool isProviderFound = false;
            int index = 1;
            string[] providers = new string[100];
            string[] providerKeys = new string[100];

            // One 1000-character buffer is reused for every key; longer values come back cut to
            // fit.
            uint size = 1000;
            StringBuilder stringBuilder = new StringBuilder(Convert.ToInt32(size));
            index = 1;

            // we support 100 provider at most
            for (; index <= 100; index++)
            {
                providerKeys[index - 1] = "Provider" + index;
                uint copiedLength = 0;

                try
                {
                    // The empty default makes a missing key return length 0, which ends the scan.
                    copiedLength = GetPrivateProfileString(sectionName, providerKeys[index - 1], string.Empty, stringBuilder, size, configFilePath);
                }
                catch (Exception exp)
                {
                    // A failed read is logged and handled like a missing key, so it also ends the
                    // scan.
                    Extensions.LogToSmc(exp);
                    copiedLength = 0;
                }

                if (copiedLength > 0 && stringBuilder.Length > 0)
                {
                    providers[index - 1] = stringBuilder.ToString();
                    isProviderFound = true;
                }
                else
                {
                    // Slots are filled from index 0 without gaps, so the first null marks the end
                    // of the list.
                    break;
                }
            }

            if (!isProviderFound)
            {
                // Null when Provider1 itself was not found; otherwise a 100-slot array with nulls
                // after the last provider found.
                return null;
            }

            return providers;
        }

        /// <summary>
        /// Get Query string
        /// </summary>
        /// <param name="querystrings">
        /// query string array
        /// </param>
        /// <returns>
        /// the aggregated query string.
        /// </returns>
        private static string GetQueryString(string[] querystrings)
        {
            // A server with no providers gets a null query string.
            if (querystrings == null || querystrings.Length <= 0)
            {
                return null;
            }

            string queryStr = string.Empty;
            // Stops at the first null, so only the providers actually found are joined.
            for (int i = 0; i < querystrings.Length && querystrings[i] != null; i++)
            {
                string str = string.Empty;
                str = querystrings[i];
                if (i == 0)
                {
                    queryStr = str;
                }
                else
                {
                    // Joined with single spaces, e.g. { "P1", "P2", null, ... } gives "P1 P2".
                    queryStr += (" " + str);
                }
            }

            return queryStr;
        }
    }
}
