/*
 * Manages a process-wide registry of tag sources keyed by source name. Each source is loaded from
 * a DLL by reflection and initialized with the configured path. It is then queried for browsing,
 * structure members, imported tags and sync differences. Apart from GetLastError, GetState and
 * AddSourceInstance, methods that use the registry hold the shared dictionary's monitor for their
 * whole body, so calls from different threads run one at a time. Failures are caught, traced and
 * stored as text in LastErrorMessage, and most methods report them as false or null instead of
 * throwing. SetConfigPath should come before adding sources, because each source copies the path
 * when it is added.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Threading;
using TagSourceLibrary.Data;
using TagSourceLibrary.Comparison;

namespace TagSourceLibrary
{
    class TagIntegrationManager : ITagIntegrationManager
    {
        private const int MAX_BROWSE_ITEMS = 50;

        private string _appConfigPath;   // used to save settings and cache file for each source

        /// <summary>
        /// Aborted by RemoveSource when an auto-sync source is removed and this is set.
        /// </summary>
        private Thread _worker;

        /// <summary>
        /// Text of the most recent failure from any method here; successful calls do not clear it,
        /// so it can describe an older error.
        /// </summary>
        private string _lastErrorMessage = "";

        /// <summary>
        /// Windows INI-file functions from kernel32 for writing and reading one key of a section in
        /// a profile file.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def,
                           StringBuilder retVal, int size, string filePath);

        #region ITagIntegrationManager Members

        /// <summary>
        /// Stores the path handed to every source added afterwards and points the tracer at it;
        /// sources already added keep the path they were given.
        /// </summary>
        public void SetConfigPath(string path)
        {
            _appConfigPath = path;
            Tracer.SetTracerPath(path);
        }

        /// <summary>
        /// Loads the source's assembly by name and registers a new instance under the given source
        /// name. Returns true without loading anything if the name is already registered, and false
        /// for an empty name or on any load failure.
        /// </summary>
        public bool AddSource(string source, string assemblyName)
        {
            try
            {
                Monitor.Enter(TagsSource);

                // A null name is not caught here; ContainsKey then throws ArgumentNullException,
                // which the catch turns into false.
                if (source == "")
                {
                    _lastErrorMessage = "Invalid source name";
                    return false;
                }
                
                if(TagsSource.ContainsKey(source))
                    return true;                // already exist

                // The DLL is looked up next to this library's own assembly: for assemblyName
                // "PlantTags" the file is PlantTags.dll in that folder and the type is
                // PlantTags.TagsSource.
                string currentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                Assembly dllAssemby = Assembly.LoadFrom(currentDirectory + Path.DirectorySeparatorChar + assemblyName + ".dll");
                Type type = dllAssemby.GetType(assemblyName + ".TagsSource");
                Type[] voidParams = new Type[] { };

                // Needs a public parameterless constructor; a missing type or constructor ends in
                // an exception caught below, while a type that does not implement ITagsSource
                // gives null and returns false without setting an error message.
                ITagsSource tagSource = type.GetConstructor(voidParams).Invoke(null) as ITagsSource;

                if (tagSource == null)
                    return false;

                AddSourceInstance(source, assemblyName, tagSource);

                return true;
            }
            catch (Exception e)
            {
                Tracer.Exception("AddSource", e);
                _lastErrorMessage = e.Message;
                return false;
            }
            finally
            {
                Monitor.Exit(TagsSource);
            }
        }

        /// <summary>
        /// Shared by all manager instances, which also use it as their lock object. Names are
        /// compared case-insensitively with the invariant culture, so "Line1" and "LINE1" refer to
        /// the same source.
        /// </summary>
        internal static Dictionary<string, ITagsSource> TagsSource = new Dictionary<string, ITagsSource>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Sets the assembly name, source name and config path before Init, since Init loads the
        /// cache file whose path is built from the config path and source name. Takes no lock
        /// itself; AddSource calls it while holding the dictionary lock. Dictionary.Add throws for
        /// a name already present, after Init has already run.
        /// </summary>
        public void AddSourceInstance( string source, string assemblyName, ITagsSource tagSource)
        {
            
            tagSource.AssemblyName = assemblyName;
            tagSource.SourceName = source;
            tagSource.ConfigPath = _appConfigPath;
            tagSource.Init();
            TagsSource.Add(source, tagSource);
        }

        public bool RemoveSource(string source)
        {
            try
            {
                Monitor.Enter(TagsSource);

                if (TagsSource.ContainsKey(source))
                {
                    // AutoSync is read before the config is removed and the source disposed,
                    // because it is still needed afterwards.
                    bool autoSync = TagsSource[source].Config.AutoSync;
                    // Removes the config, deletes the cache file (which also forgets the source's
                    // imported tags and differences), disposes the source, and only then drops it
                    // from the dictionary.
                    TagsSource[source].Config.Remove();
                    TagsSource[source].DeleteCacheFile();
                    TagsSource[source].Dispose();
                    TagsSource.Remove(source);

                    if(autoSync && _worker != null) // if it is autosync then kill the thread
                    {
                            _worker.Abort();
                    }
                        
                    return true;
                }

                _lastErrorMessage = "Invalid source name";
                return false;
            }
            catch (Exception e)
            {
                Tracer.Exception("RemoveSource", e);
                _lastErrorMessage = e.Message;
                return false;
            }
            finally
            {
                Monitor.Exit(TagsSource);
            }
        }

        public bool RefreshSource(string source)
        {
            try
            {
                Monitor.Enter(TagsSource);

                if (TagsSource.ContainsKey(source))
                {
                    // Callers wait for the refresh to finish only for sources loaded from the
                    // assembly named TNDTagProvider, compared ignoring case; the dictionary lock
                    // stays held during that wait, which Refresh bounds at about eleven minutes.
                    bool waitRefresh = string.Compare(TagsSource[source].AssemblyName, "TNDTagProvider", true) == 0;
                    TagsSource[source].Refresh(waitRefresh);
                    return true;
                }

                _lastErrorMessage = "Resource has not been added";
                return false;
            }
            catch (Exception e)
            {
                Tracer.Exception("RefreshSource", e);
                _lastErrorMessage = e.Message;
                return false;
            }
            finally
            {
                Monitor.Exit(TagsSource);
            }
        }

        /// <summary>
        /// Disposes every source and empties the registry without removing configs or cache files,
        /// unlike RemoveSource.
        /// </summary>
        public bool Reset()
        {
            try 
            {
                Monitor.Enter(TagsSource); 

                foreach (ITagsSource tagsSource in TagsSource.Values)
                {
                    tagsSource.Dispose();
                }

                TagsSource.Clear();
                // The lock is released in the finally, even when disposing throws. Either way the
                // method reports true.
            }
            catch (Exception e)
            {
                Tracer.Exception("Reset", e);
                _lastErrorMessage = e.Message;
            }
            finally
            {
                Monitor.Exit(TagsSource);
            }

            return true;
        }

        /// <summary>
        /// Returns null for an unknown source or on failure. A leading "source." prefix is removed
        /// first, so for source Line1 the names "Line1.Motor" and "Motor" find the same tag.
        /// </summary>
        public Tag GetTagDetails(string source, string tagSourceName)
        {
            try
            {
                Monitor.Enter(TagsSource);

                if (!TagsSource.ContainsKey(source))
                    return null;

                tagSourceName = RemoveTagPrefix(source, tagSourceName);

                return TagsSource[source].AddressSpace.GetTagCreate(tagSourceName);
            }
            catch (Exception e)
            {
                Tracer.Exception("GetTagDetails", e);
                _lastErrorMessage = e.Message;
                return null;
            }
            finally
            {
                Monitor.Exit(TagsSource);
            }
        }

        /// <summary>
        /// Runs the browse on the source's address space; the results are read afterwards with
        /// GetBrowseNodes. Returns false when the source is unknown or has no address space yet,
        /// which stays null until Populate builds one.
        /// </summary>
        public bool Browse(string source, string path, string filter, NodeType typeFilter)
        {
            try
            {
                Monitor.Enter(TagsSource);

                if (!TagsSource.ContainsKey(source))
                    return false;

                if(TagsSource[source].AddressSpace == null)
                    return false;

                TagsSource[source].AddressSpace.Browse(path, filter, typeFilter);
                return true;
            }
            catch (Exception e)
            {
                Tracer.Exception("Browse", e);
                _lastErrorMessage = e.Message;
                return false;
            }
            finally
            {
                Monitor.Exit(TagsSource);
            }
        }

        /// <summary>
        /// Returns the stored browse results from startIndex on. A source without an address space
        /// makes the call throw inside the try, so it returns null just like an unknown source.
        /// </summary>
        public BrowseNode[] GetBrowseNodes(string source, int startIndex)
        {
            try
            {
                Monitor.Enter(TagsSource);

                if (!TagsSource.ContainsKey(source))
                    return null;

                return TagsSource[source].AddressSpace.GetBrowseNodes(startIndex);
            }
            catch (Exception e)
            {
                Tracer.Exception("GetBrowseNodes", e);
                _lastErrorMessage = e.Message;
                return null;
            }
            finally
            {
                Monitor.Exit(TagsSource);
            }
        }

        /// <summary>
        /// An unknown structure name makes the indexer throw KeyNotFoundException, which is caught,
        /// so null covers unknown sources, unknown structures and errors alike.
        /// </summary>
        public Member[] GetMembers(string source, string structure)
        {
            try
            {
                Monitor.Enter(TagsSource);

                if (!TagsSource.ContainsKey(source))
                    return null;

                return TagsSource[source].Structures[structure].Members;
            }
            catch (Exception e)
            {
                Tracer.Exception("GetMembers", e);
                _lastErrorMessage = e.Message;
                return null;
            }
            finally
            {
                Monitor.Exit(TagsSource);
            }
        }

        /// <summary>
        /// Registers a tag imported into the studio so that later sync runs compare it with the
        /// source. The entry is keyed by studioTagName; adding the same studio name twice throws,
        /// and the catch records the error and leaves the first entry in place.
        /// </summary>
        public void AddImportedTag(string source, string studioTagName, string tagUniqueName, int studioSize, int studioType, string studioCommUrl, string studioStructureName)
        {
            try
            {
                Monitor.Enter(TagsSource);


                if (!TagsSource.ContainsKey(source))
                    return ;

                tagUniqueName = RemoveTagPrefix(source, tagUniqueName);
                string tagSourceName = TagNameConverter.SourceNameFromUniqueName(tagUniqueName);

                // GetTagDetails takes the same monitor again, which works because Monitor is
                // reentrant for the thread that already holds it.
                Tag tagDetails = GetTagDetails(source, tagSourceName);
                
                // The integer studioType is cast to TagType as it is.
                ImportedTag importedTag = new ImportedTag(source, studioTagName, tagUniqueName, (TagType)studioType, studioSize, studioStructureName, tagDetails);
                TagsSource[source].ImportedTags.Add(studioTagName, importedTag);
            }
            catch (Exception e)
            {
                Tracer.Exception("AddImportedTag", e);
                _lastErrorMessage = e.Message;
            }
            finally
            {
                Monitor.Exit(TagsSource);
            }
        }

        /// <summary>
        /// Strips the source name and one dot from the front. For source "PLC1", "PLC1.Motor.Speed"
        /// becomes "Motor.Speed" and "PLC1.PLC1.X" becomes "PLC1.X". The check is case-sensitive,
        /// unlike the source dictionary, so "plc1.Motor" is kept whole.
        /// </summary>
        private static string RemoveTagPrefix(string source, string tagSourceName)
        {
            if(tagSourceName.StartsWith(source + "."))
                tagSourceName = tagSourceName.Remove(0, source.Length + 1);
            return tagSourceName;
        }

        /// <summary>
        /// Hands the update to the matching source, which changes or drops the imported tag and
        /// removes the matching difference; false for an unknown source or when the source does not
        /// know the tag.
        /// </summary>
        public bool UpdateImportedTag(SyncUpdate syncUpdate)
        {
            try
            {
                Monitor.Enter(TagsSource);

                if (!TagsSource.ContainsKey(syncUpdate.Source))
                    return false;

                ITagsSource tagsSource = TagsSource[syncUpdate.Source];
                return tagsSource.UpdateImportedTag(syncUpdate);
            }
            catch (Exception e)
            {
                Tracer.Exception("UpdateImportedTag", e);
                _lastErrorMessage = e.Message;
                return false;
            }
            finally
            {
                Monitor.Exit(TagsSource);
            }
        }

        /// <summary>
        /// Collects the current differences of auto-sync sources only; returns an empty array when
        /// there are none and null on failure.
        /// </summary>
        public SyncDifference[] GetDifferencesList()
        {
            try
            {
                List<SyncDifference> diffs = new List<SyncDifference>();
                
                Monitor.Enter(TagsSource);
                foreach (string source in TagsSource.Keys)
                {
                    if (TagsSource[source].Config.AutoSync) // if autosync then show else not show in the list
                    {
                        diffs.AddRange(TagsSource[source].GetDifferentTags());
                    }
                }
                
                return diffs.ToArray();
            }
            catch (Exception e)
            {
                Tracer.Exception("GetDifferencesList", e);
                _lastErrorMessage = e.Message;
                return null;
            }
            finally
            {
                Monitor.Exit(TagsSource);
            }
        }

        public string LastErrorMessage
        {
            get { return _lastErrorMessage; }
        }

        /// <summary>
        /// Reads the source's error code without taking the dictionary lock; -1 means the source is
        /// not registered.
        /// </summary>
        public int GetLastError(string source)
        {
            if (TagsSource.ContainsKey(source))
                return TagsSource[source].LastError;

            return -1;
        }

        /// <summary>
        /// Unknown sources are reported as OffLine.
        /// </summary>
        public ConnectionState GetState(string source)
        {
            if (TagsSource.ContainsKey(source))
                return TagsSource[source].State;

            return ConnectionState.OffLine;
        }

        #endregion

    }
}
