/*
 * Contracts for one disposable tag source and its configuration. A source carries assembly, source
 * and config-path names and exposes an address space, and it keeps structures and imported tags in
 * string-keyed dictionaries. It reports connection state, its last error and tag differences.
 */
using System;
using System.Collections.Generic;
using TagSourceLibrary.Data;
using TagSourceLibrary.Comparison;

namespace TagSourceLibrary
{
    public interface ISourceConfig
    {
        void Remove();

        bool AutoSync
        {
            get;
            set;
        }

        string SourceFile
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only, unlike SourceFile, which has both a getter and a setter.
        /// </summary>
        string FullPathSourceFile
        {
            get;
        }
    }

    public interface ITagsSource : IDisposable
    {
        string AssemblyName { get; set; }
        string SourceName { get; set; }

        string ConfigPath { get; set; }

        void Init();

        void DeleteCacheFile();
        IAddressSpace AddressSpace { get; }

        Dictionary<string, Structure> Structures { get; }

        void Refresh(bool waitRefresh);

        ISourceConfig Config { get; }

        Dictionary<string, ImportedTag> ImportedTags { get; }
                
        SyncDifference[] GetDifferentTags();
        
        ConnectionState State { get; }
        
        int LastError { get; }


        bool UpdateImportedTag(SyncUpdate syncUpdate);
    }
}
