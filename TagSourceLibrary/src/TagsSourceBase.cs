/*
 * Keeps one tag source's tags in memory and on disk and exposes them through an address space for
 * browsing. A subclass supplies the tags through GetTags, and optionally root folders and
 * structures, which Populate turns into a fresh AddressSpace. Init fills the address space from
 * the cache file and starts a thread-pool timer. Its Synchronize callback re-reads the source,
 * compares the imported studio tags with the address space to build the difference list, and saves
 * the cache file. Shared fields are guarded by lock(this), and _isSynchronizing with
 * _refreshPending lets one synchronize run at a time while requests made meanwhile collapse into
 * one rerun.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using System.IO;
using TagSourceLibrary.Data;
using TagSourceLibrary.Comparison;

namespace TagSourceLibrary
{
    /// <summary>
    /// Common properties and methods to customize tag importation
    /// </summary>
    public abstract class TagsSourceBase : ITagsSource, IDisposable
    {
        private string              _source;
        private string              _configPath;
        private string              _assemblyName;
        private AddressSpace        _addressSpace;
        private int                 _lastError;
        private ConnectionState     _connectionState;
        /// <summary>
        /// Stays DateTime.MinValue until the first save, so the first successful synchronize always
        /// writes the cache file.
        /// </summary>
        private DateTime            _lastSaveTick;
        private Timer               _timer;

        /// <summary>
        /// Set when a refresh is requested during a running synchronize; that run then reschedules
        /// itself to start again at once.
        /// </summary>
        private bool                _refreshPending;
        /// <summary>
        /// True from the start of a synchronize until its final block; read and written under
        /// lock(this).
        /// </summary>
        private bool                _isSynchronizing;

        /// <summary>
        /// Null until the source has been read or the cache loaded; each successful read replaces
        /// it.
        /// </summary>
        private Data.Tag[]                  _cachedTags;
        /// <summary>
        /// Lookups by structure name ignore case here; Populate replaces this table when it loads
        /// the cache.
        /// </summary>
        private Dictionary<string, Data.Structure> _structures                         = new Dictionary<string, Data.Structure>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Replaced as a whole on each synchronize; GetDifferentTags hands out copies.
        /// </summary>
        private List<SyncDifference>         _diffTags                           = new List<SyncDifference>();

        /// <summary>
        /// When false, synchronize leaves the difference list empty.
        /// </summary>
        protected bool              _enableCheckDiff                    = true;
        /// <summary>
        /// Imported tags keyed by studio tag name with the default case-sensitive comparer.
        /// </summary>
        private Dictionary<string, ImportedTag> _importedTags = new Dictionary<string, ImportedTag>();

        /// <summary>
        /// Tracks whether the configured source file has changed since it was last read.
        /// </summary>
        private FileSource          fileSource                          = new FileSource();

        //Abstract and virtual methods
        protected abstract Tag[]            GetTags();
        public abstract ISourceConfig       Config
        { get; }

        /// <summary>
        /// Default of no root folders, so Populate needs tags to build an address space.
        /// </summary>
        protected virtual TreeNode[] GetRootFolders()
        {
            return null; 
        }

        /// <summary>
        /// Separators handed to each new AddressSpace; subclasses override them for other naming
        /// schemes.
        /// </summary>
        protected virtual char FolderSeparator
        {
            get
            {
                return '/';
            }
        }

        protected virtual char StructureSeparator
        {
            get
            {
                return '.';
            }
        }

        /// <summary>
        /// Called from the base constructor and again when a cache load fails; overrides run before
        /// the subclass's own constructor body, so they must not depend on fields set there.
        /// </summary>
        protected virtual void AddStructures() { }
        
        #region Save and update Cache File
        /// <summary>
        /// Writes the cached tags and structures to the cache file, reading the source first if
        /// nothing is cached; does nothing when no tags could be obtained.
        /// </summary>
        public void SaveCacheFile()
        {
            EnsureCachedTagsAreValid();
            if (_cachedTags == null)
                return;

            CacheFile cacheFile = new CacheFile(CachePath, _cachedTags, _structures);
            cacheFile.Save();
        }

        /// <summary>
        /// Besides deleting the file, forgets the differences and all imported tags, so none of the
        /// source's studio state remains in memory.
        /// </summary>
        public void DeleteCacheFile()
        {
            CacheFile cacheFile = new CacheFile(CachePath);
            cacheFile.Delete();
            CleanDifferences();
            _importedTags.Clear();
        }

        private void EnsureCachedTagsAreValid()
        {
            if (_cachedTags == null)
                UpdateCachedTags();
        }

        private void UpdateCachedTags()
        {
            //use to check if the source file on disk has been updated
            //in order to refreh the cached tag only if is necesary
            try
            {
                // The source file path comes from Config, read under the lock; a null Config keeps
                // the previous path.
                lock (this)
                {
                    if (Config != null)
                        fileSource.Path = Config.FullPathSourceFile;
                }

                // GetTags runs only when the file changed or nothing is cached; an exception is
                // traced and swallowed, leaving the previous cached tags, or null, for the caller.
                if (fileSource.ShouldReadSource() || _cachedTags == null)
                {
                    _cachedTags = GetTags();
                    fileSource.MarkAsRead();
                }
            }
            catch (Exception e)
            {
                Tracer.Exception("Update Cached Tags Failed", e);
            }
        }
        #endregion

        #region View differences
        #region ITagsSource Members

        /// <summary>
        /// Applies a sync decision to one imported tag: Rename and Delete drop it, Size, Type and
        /// Structure copy the new value into it, and other kinds change nothing. Returns false when
        /// the studio tag is not imported, and true otherwise even if no difference matched.
        /// </summary>
        public bool UpdateImportedTag(SyncUpdate syncUpdate)
        {
            lock (this)
            {
                string studioTagName = syncUpdate.StudioTagName;
                if (!_importedTags.ContainsKey(studioTagName))
                    return false;

                switch (syncUpdate.SyncType)
                {
                    case DifferenceType.Rename:
                    case DifferenceType.Delete:
                        _importedTags.Remove(studioTagName);
                        break;
                    case DifferenceType.Size:
                        _importedTags[studioTagName].StudioSize = syncUpdate.UpdatedSize;
                        break;
                    case DifferenceType.Type:
                        _importedTags[studioTagName].StudioType = syncUpdate.UpdatedType;
                        break;
                    case DifferenceType.Structure:
                        _importedTags[studioTagName].StudioStructureName = syncUpdate.UpdatedStructureName;
                        break;
                }

                //we must remove the difference from the list
                for (int i = 0; i < _diffTags.Count; i++)
                {
                    // Only the first difference for the same studio tag is removed, either of the
                    // same kind or, for a Rename, one recorded as DifferenceType.None.
                    SyncDifference diff = _diffTags[i];
                    if (diff.StudioTagName == syncUpdate.StudioTagName)
                        if (diff.Difference == syncUpdate.SyncType || diff.Difference == DifferenceType.None && syncUpdate.SyncType == DifferenceType.Rename)
                        {
                            _diffTags.RemoveAt(i);
                            break;
                        }
                }
                return true;
            }
        }

        /// <summary>
        /// Empties the list without taking the lock.
        /// </summary>
        public void CleanDifferences()
        {
            _diffTags.Clear();
        }

        /// <summary>
        /// Built by plain concatenation, so ConfigPath must end with a separator: for
        /// "D:\App\Config\" and source "Line1" this gives
        /// "D:\App\Config\..\Database\Line1TagIntegrationCache.xmlti". A null ConfigPath gives a
        /// relative path.
        /// </summary>
        private string CachePath
        {
            get { return _configPath + "..\\Database\\" + _source + "TagIntegrationCache.xmlti"; }
        }

        #endregion
        #endregion
        #region Synchronization tools
        /// <summary>
        /// Rebuilds the address space from either the cache file or a fresh read. Returns true only
        /// when tags were found and added; when only root folders exist, the new address space
        /// holds just those folders and false is returned.
        /// </summary>
        public bool Populate(bool fromCache)
        {
            TreeNode[] roots = GetRootFolders();
            Data.Tag[] tags;

            if (fromCache)
            {
                try
                {
                    CacheFile cacheFile = new CacheFile(CachePath);
                    if (!cacheFile.Load())
                    {
                        tags = _cachedTags = null;
                        // When the cache fails to load, the structures are reset to a case-insensitive
                        // table holding the structures added by AddStructures, rather than left null.
                        _structures = new Dictionary<string, Data.Structure>(StringComparer.InvariantCultureIgnoreCase);
                        AddStructures();
                    }
                    else
                    {
                        // The structures table from the cache replaces the one built by
                        // AddStructures.
                        tags = _cachedTags = cacheFile.Tags;
                        _structures = cacheFile.Structures;
                    }
                }
                catch (Exception e)
                {
                    Tracer.Exception("Populate from cache", e);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Failures are swallowed inside, so tags can be the previous cached array or
                    // null here.
                    UpdateCachedTags();
                    tags = _cachedTags;
                }
                catch (Exception e)
                {
                    Tracer.Exception("Populate GetTags", e);
                    return false;
                }
            }

            // Without tags an existing address space is kept, so a failed re-read after a good one
            // leaves browsing on the old tags; with no tags and no roots there is nothing to
            // build.
            if ((tags == null && roots == null) || (tags == null && _addressSpace != null))
                return false;

            lock (this)
            {
                // A new address space is built on every call, so tags removed from the source
                // disappear from browsing.
                _addressSpace = new AddressSpace(FolderSeparator, StructureSeparator, this);

                if(roots != null)
                    for (int i = 0; i < roots.Length; ++i)
                        _addressSpace.AddNode(null, roots[i]);

                if (tags == null)
                    return false;

                int n = tags.Length;

                for (int i = 0; i < n; ++i)
                {
                    // Tags without a target name take their source name; this changes the cached
                    // Tag objects themselves.
                    if (tags[i].TargetName == null)
                        tags[i].TargetName = tags[i].SourceName;
                    _addressSpace.AddTag(tags[i]);
                }
            }

            return true;
        }

        public TagsSourceBase()
        {
            AddStructures();
        }

        /// <summary>
        /// Can't be part of the constructor because it should be initialized only once and the object
        /// can be instanciated mulitple times by reflection.
        /// </summary>
        public void Init()
        {
            // Reported as connecting until the first synchronize ends; the cache load's result is
            // not checked, so the timer starts either way.
            _connectionState = ConnectionState.Connecting;
            
            Populate(true);

            // Due time 0 and an infinite period: the first synchronize starts at once and runs one
            // time. Synchronize schedules any later runs itself. The lock keeps that first run
            // waiting until _timer is set, since it returns at once on a null timer.
            lock (this)
                _timer = new Timer(Synchronize, this, 0, Timeout.Infinite);
        }

        /// <summary>
        /// Timer callback in three phases: under the lock it claims the run or marks a rerun, then
        /// without the lock it reads the source and computes differences, and at the end under the
        /// lock it schedules the next run.
        /// </summary>
        private void Synchronize(object State)
        {
            ThreadPriority oldPriority = Thread.CurrentThread.Priority;

            try
            {
                Monitor.Enter(this);

                // Another run is active; it sees the flag in its final block and restarts at once,
                // so this call simply returns.
                if (_isSynchronizing)
                {
                    _refreshPending = true;
                    return;
                }

                _isSynchronizing = true;

                if (_timer == null)
                    return;

                // Stops the timer so it cannot fire again while this run works; the final block
                // sets the next due time.
                _timer.Change(Timeout.Infinite, Timeout.Infinite);
                // The rest runs at lowest priority; the original priority is restored at the very
                // end.
                Thread.CurrentThread.Priority = ThreadPriority.Lowest;
            }
            catch (Exception e)
            {
                Tracer.Exception("Prepare Synchronize", e);
            }
            finally
            {
                Monitor.Exit(this);
            }

            try
            {
                if (_connectionState != ConnectionState.Connected)
                    _connectionState = ConnectionState.Connecting;

                // A failed read marks the source FailToConnect; the return still passes through
                // the final block, so auto-sync keeps retrying.
                if (!Populate(false))
                {
                    _connectionState = ConnectionState.FailToConnect;
                    return;
                }

                lock (this)
                {
                    if (_enableCheckDiff)
                    {
                        // Compares every imported tag with the freshly built address space.
                        TagsDatabaseSync syncChecker = new TagsDatabaseSync(_importedTags.Values, _addressSpace);
                        _diffTags = syncChecker.GetDifferences();
                    }
                    else
                    {
                        _diffTags = new List<SyncDifference>();
                    }
                }

                _connectionState = ConnectionState.Connected;

                // For example, with no differences a run 1 minute after the last save skips
                // saving, while a run 2.5 minutes after it saves.
                if(_diffTags.Count > 0 || _lastSaveTick == DateTime.MinValue) // if some differences save the cache file
                {
                   _lastSaveTick = DateTime.Now; // renew the tick
                   SaveCacheFile();
                }
                else if((DateTime.Now - _lastSaveTick).TotalMinutes > 2) // save on the cache file every 2 minutes
                {
                   _lastSaveTick = DateTime.Now;
                   SaveCacheFile();
                }
            }
            catch (Exception e)
            {
                _connectionState = ConnectionState.FailToConnect;
                Tracer.Exception("Synchronizing", e);
            }
            finally
            {
                try
                {
                    Monitor.Enter(this);

                    _isSynchronizing = false;

                    // With AutoSync the next run comes after 60 seconds, or at once for a pending
                    // refresh; each run stops the timer when it starts, so the 60-second period
                    // counts from the end of one run to the next start. Without AutoSync and no
                    // pending refresh the timer stays stopped until Refresh.
                    if (Config.AutoSync || _refreshPending)
                    {
                        if (_timer != null)
                            _timer.Change(_refreshPending ? 0 : 60000, 60000);

                        // A rerun keeps the state at Connecting so a waiting Refresh keeps waiting
                        // for it.
                        if (_refreshPending)
                            _connectionState = ConnectionState.Connecting;

                        _refreshPending = false;
                    }
                }
                catch (Exception e)
                {
                    Tracer.Exception("Terminate Synchronize", e);
                }
                finally
                {
                    Monitor.Exit(this);
                    Thread.CurrentThread.Priority = oldPriority;
                }
            }
        }

        /// <summary>
        /// Returns a copy, so callers can keep it while later runs replace the list.
        /// </summary>
        public SyncDifference[] GetDifferentTags()
        {
            return _diffTags.ToArray();
        }

        // User requested refresh - when waitRefresh is set, the method only returns when synchronize is completed
        public void Refresh(bool waitRefresh)
        {
            // Sets Connecting and either fires the timer now or marks a rerun of the active
            // synchronize.
            Monitor.Enter(this);

            _connectionState = ConnectionState.Connecting;

            if (!_isSynchronizing)
                _timer.Change(0, Timeout.Infinite); // do timer now
            else
                _refreshPending = true;

            Monitor.Exit(this);

            DateTime tick = DateTime.Now;

            // Waits until a synchronize sets Connected or FailToConnect. The bailout uses the
            // Minutes component, so it triggers once 11 whole minutes have passed: at 10 min 59 s
            // Minutes is 10, at 11 min it is 11.
            while (waitRefresh && _connectionState == ConnectionState.Connecting)
            {
                Thread.Sleep(100);  // We use 10 minutes as bailout.

                if ((DateTime.Now - tick).Minutes > 10)
                    return;
            }
        }

        #endregion // Synchronization tools
        #region ITagsSource Members

        public string AssemblyName
        {
            get { return _assemblyName; }
            set { _assemblyName = value; }
        }

        public string SourceName
        {
            get { return _source; }
            set { _source = value; }
        }

        public string ConfigPath
        {
            get { return _configPath; }
            set { _configPath = value; }
        }

        public IAddressSpace AddressSpace
        {
            get { return _addressSpace; }
        }

        public Dictionary<string, TagSourceLibrary.Data.Structure> Structures
        {
            get { return _structures; }
        }

        public Dictionary<string, TagSourceLibrary.Data.ImportedTag> ImportedTags
        {
            get { return _importedTags; }
        }

        /// <summary>
        /// Can also be set from outside; each synchronize overwrites it.
        /// </summary>
        public ConnectionState State
        {
            get { return _connectionState; }
            set { _connectionState = value; }
        }

        public int LastError
        {
            get { return _lastError; }
            set { _lastError = value; }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Stops future timer runs, while a synchronize already running finishes; the file tracker
        /// is disposed after the lock is released.
        /// </summary>
        public void Dispose()
        {
            Monitor.Enter(this);

            // After this the timer is null, so Refresh would throw;
            // Synchronize checks for null.
            if (_timer != null)
                _timer.Dispose();
            _timer = null;

            Monitor.Exit(this);
            fileSource.Dispose();
        }

        #endregion
    }
}
