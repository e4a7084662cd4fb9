using System;
using System.IO;

namespace TagSourceLibrary.Data
{
    /// <summary>
    /// Represents a file that should be read once or when it changes, so it watches the changes of the file
    /// and proceeds accordingly.
    /// </summary>
    public class FileSource : IDisposable
    {
        /// <summary>
        /// Null or empty means no file is set. ShouldReadSource then always returns true.
        /// </summary>
        private string path;
        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        /// <value>The path.</value>
        public string Path {
            get { return path;}
            set {
                // Assigning the same path again is ignored, so it neither forces a reread nor
                // recreates the watcher.
                if (path != value)
                {
                	// The old watcher is released before the path changes so that no event from
                	// the previous file can set IsUpdated.
                	RemoveFileSystemWatcher();
                    path = value;
                    IsUpdated = true;
                    AddFileSystemWatcher();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is updated.
        /// </summary>
        /// <value><c>true</c> if this instance is updated; otherwise, <c>false</c>.</value>
        private bool IsUpdated { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is set.
        /// </summary>
        /// <value><c>true</c> if this instance is set; otherwise, <c>false</c>.</value>
        private bool IsSet { 
        	// IsSet is recomputed from Path on every read. It is not a stored flag.
        	get { return !string.IsNullOrEmpty(Path);}
        }

        /// <summary>
        /// Returns true if the source should be read.
        /// </summary>
        /// <returns></returns>
        public bool ShouldReadSource() {            	
            // This reduces to !IsSet || IsUpdated, so a source with no file set is always read.
            return !(IsSet) || (IsSet && IsUpdated);            
        }

        /// <summary>
        /// Marks the source as read.
        /// </summary>
        public void MarkAsRead()
        {
            // The flag is cleared after reading. A change that fires between the read and this
            // call is lost.
            IsUpdated = false;
            if (IsSet) 
            {
                Tracer.Message("File " + Path + " read.");
            }
        }
        
        private FileSystemWatcher watcher;
        
        /// <summary>
        /// Adds the file system watcher.
        /// </summary>
        private void AddFileSystemWatcher() {        
            // No watcher is created for a file that does not exist yet, and creating the file
            // later does not add one. Only the initial IsUpdated makes it readable.
            if (!string.IsNullOrEmpty(Path) && File.Exists(Path))
            {
                ConfigureFileSystemWatcher();
            }
        }
        
        /// <summary>
        /// Configures the file system watcher.
        /// </summary>
        private void ConfigureFileSystemWatcher()
        {
            watcher = new FileSystemWatcher();
            watcher.Path = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path));
            // Only Changed is subscribed to, so renames and deletions matched by these filters
            // raise no handler.
            watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess;
            // The filter is the exact file name, so only that file in the directory is watched.
            watcher.Filter = System.IO.Path.GetFileName(Path);
            watcher.Changed += new FileSystemEventHandler(watcher_Changed);
            watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Handles the Changed event of the watcher.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.IO.FileSystemEventArgs"/> instance containing the event data.</param>
        void watcher_Changed(object sender, FileSystemEventArgs e)
        {
            // This runs on a thread-pool thread. The flag is shared with callers without any
            // locking.
            IsUpdated = true;            
        }

        /// <summary>
        /// Removes the file system watcher.
        /// </summary>
        private void RemoveFileSystemWatcher()
        {
            if (watcher != null) {
                // Events are disabled before Dispose so that no further callbacks arrive during
                // teardown.
                watcher.EnableRaisingEvents = false;
                watcher.Dispose();
                watcher = null;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            RemoveFileSystemWatcher();
        }

        #endregion
    }
}
