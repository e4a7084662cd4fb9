/*
 * Browses a PLC for its symbols and turns them into tags and structures for the tag source base
 * class. GetTags reads the lazily loaded configuration and connects through PLCFactory under a
 * lock shared by all instances. It fetches every symbol and deletes the log file the factory
 * reports. It then feeds each symbol to CompressTags, returns its tags and lets its structures
 * replace the inherited Structures collection.
 */
using System;
using System.Collections.Generic;
using TagSourceLibrary.Data;
using TagSourceLibrary;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using NativeWrappers;

namespace CSysTagProvider
{
    /// <summary>
    /// Supplies an implementation of methods to browse for tags of a given device.
    /// </summary>
    public class TagsSource : TagSourceLibrary.TagsSourceBase
    {
        /// <summary>
        /// Static, so one PLC browse runs at a time across all TagsSource instances; only the
        /// object's identity is used, as the lock.
        /// </summary>
        private static object _monitorHelper = new List<string>();
        private PLCConfig _config;

        /// <summary>
        /// Gets the tags.
        /// </summary>
        /// <returns></returns>
        protected override Tag[] GetTags()
        {
            PlcSymbolDescWrapper[] allItems;

            try
            {
                // Entered inside the try so the finally always releases it, including when a
                // ConnectionException returns early.
                System.Threading.Monitor.Enter(_monitorHelper);
                string log;
                // Get Symbols from PLC
                using (PLCHanlderWrapper plc = PLCFactory.Create(this.Config as PLCConfig, out log))
                {
                    allItems = plc.GetAllItems();
                    try
                    {
                        // Log deletion is best effort: any failure here, including a null log, is
                        // swallowed so it never fails the browse.
                        if (log.Length > 0)
                        {
                            File.Delete(log);
                        }
                    }
                    catch
                    { }
                }
            }
            catch (ConnectionException exception)
            {
                // A connection failure leaves its error in LastError and returns null; other
                // exceptions propagate after the lock is released.
                this.LastError = exception.Error;
                return null;
            }
            finally
            {
                System.Threading.Monitor.Exit(_monitorHelper);
            }
            List<Tag> tags = new List<Tag>();

            if (allItems == null)
            {
                return null;
            }

            // Create tags and structures
            CompressTags tagList = new CompressTags(this.SourceName, _config);
            
            for (int i = 0; i < allItems.Length; i++)
            {
                SimpleSymbol symbol = new SimpleSymbol(allItems[i].Name, allItems[i].Type, allItems[i].TypeId);
                tagList.Add(symbol);
            }

            // Store tags
            Dictionary<string, Tag> tagsByName = tagList.GetTags();
            foreach (Tag tag in tagsByName.Values)
            {
                tags.Add(tag);
            }

            // Store structures
            Dictionary<string, Structure> structures = tagList.GetStructures();
            // Structures are replaced, not merged, so entries from an earlier browse do not
            // remain.
            this.Structures.Clear();
            foreach (string key in structures.Keys)
            {
                if (!this.Structures.ContainsKey(key))
                {
                    this.Structures.Add(key, structures[key]);
                }
            }


            return tags.ToArray();
        }

        protected override char FolderSeparator
        {
            get
            {
                return '.';
            }
        }

        public override ISourceConfig Config
        {
            get
            {
                // The config is created once and cached; "IndraLogic Controls.ini" is preferred
                // over "CoDeSys.ini". ConfigPath is concatenated directly, so it must end with a
                // separator.
                if (_config == null)
                {
                    // Load config file (ini)
                    if (File.Exists(ConfigPath + "IndraLogic Controls.ini"))
                    {
                        _config = new PLCConfig(ConfigPath, "IndraLogic Controls.ini", SourceName);
                    }
                    else
                    {
                        _config = new PLCConfig(ConfigPath, "CoDeSys.ini", SourceName);
                    }
                }
                return _config;
            }
        }
    }
}
