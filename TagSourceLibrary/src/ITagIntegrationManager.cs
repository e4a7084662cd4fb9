/*
 * Contract for a manager of several tag sources, each named by a string, that declares calls to
 * add, remove, refresh and reset sources. It also declares calls to browse a source and read its
 * tag details and structure members, and to record imported tags. Per source it reports the last
 * error and connection state, and it lists sync differences and applies updates.
 */
using TagSourceLibrary.Data;
using TagSourceLibrary.Comparison;

namespace TagSourceLibrary
{
    public interface ITagIntegrationManager
    {
        void SetConfigPath(string path);

		bool AddSource(string source, string assemblyName);

		bool RemoveSource(string source);

        bool RefreshSource(string source);

        bool Reset();

        Tag GetTagDetails(string source, string tagTargetName);

		bool Browse(string source, string path, string filter, NodeType typeFilter);
		BrowseNode[] GetBrowseNodes(string source, int startIndex);

		Member[] GetMembers(string source, string structure);

		void AddImportedTag(string source, string tagStudioName, string tagUniqueName, int tagSize, int tagType, string tagCommUrl, string tagStructure);

		int GetLastError(string source);

        ConnectionState GetState(string source);

        SyncDifference[] GetDifferencesList();

        bool UpdateImportedTag(SyncUpdate syncUpdate);
    }
}
