/*
 * Contract for an address space that declares browsing by path, text filter and node-type flags,
 * paged node retrieval from a start index, and tag lookup by name.
 */
using TagSourceLibrary.Data;

namespace TagSourceLibrary
{
    public interface IAddressSpace
    {
        bool Browse(string browsePath, string filter, NodeType typeFilter);
        BrowseNode[] GetBrowseNodes(int startIndex);
        Tag GetTagCreate(string tagTargetName);
        Tag FindUniqueElement(string uniqueName);

        string[] GetUniqueNameSuggestions(TagType type, string originalUniqueName);
    }
}
