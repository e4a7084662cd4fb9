using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TagSourceLibrary.Data;

namespace TagSourceLibrary
{
    /// <summary>
    /// The browse tree of one source. A tag's browse name is split into folders on the folder
    /// separator and into structures on the structure separator; every tag is also kept by its
    /// source name for the detail lookups.
    /// </summary>
    public class AddressSpace : IAddressSpace
    {
        private const int MAX_BROWSE_ITEMS = 50;
        private const int MAX_SUGGESTIONS = 5;

        private char _folderSeparator;
        private char _structureSeparator;
        private TagsSourceBase _tagsSource;

        private TreeNode _root = new TreeNode("", NodeType.Folder, null);
        private Dictionary<string, Tag> _tags = new Dictionary<string, Tag>(StringComparer.InvariantCultureIgnoreCase);
        private List<TreeNode> _browseResult = new List<TreeNode>();

        public AddressSpace(char folderSeparator, char structureSeparator, TagsSourceBase tagsSource)
        {
            _folderSeparator = folderSeparator;
            _structureSeparator = structureSeparator;
            _tagsSource = tagsSource;
        }

        /// <summary>
        /// A null parent adds the node at the top of the tree.
        /// </summary>
        public void AddNode(TreeNode parent, TreeNode node)
        {
            (parent ?? _root).AddChild(node);
        }

        public void AddTag(Tag tag)
        {
            string[] folders = tag.BrowseName.Split(_folderSeparator);
            TreeNode parent = _root;

            for (int i = 0; i < folders.Length - 1; ++i)
                parent = GetChild(parent, folders[i], NodeType.Folder);

            string[] parts = folders[folders.Length - 1].Split(_structureSeparator);

            for (int i = 0; i < parts.Length - 1; ++i)
                parent = GetChild(parent, parts[i], NodeType.Structure);

            parent.AddChild(new TreeNode(parts[parts.Length - 1], tag, parent));
            _tags[tag.SourceName] = tag;
        }

        /// <summary>
        /// The existing child of that name, or a new one of the given type.
        /// </summary>
        private TreeNode GetChild(TreeNode parent, string name, NodeType type)
        {
            TreeNode child = parent.Find(name);

            if (child == null)
            {
                child = new TreeNode(name, type, parent);
                parent.AddChild(child);
            }
            return child;
        }

        /// <summary>
        /// Keeps the children of the node at browsePath whose type is in typeFilter and whose name
        /// matches filter ('*' and '?' wildcards, any case; empty matches all) for GetBrowseNodes.
        /// </summary>
        public bool Browse(string browsePath, string filter, NodeType typeFilter)
        {
            _browseResult = new List<TreeNode>();

            TreeNode node = _root.Find(browsePath);
            if (node == null)
                return false;

            List<TreeNode> nodes = new List<TreeNode>();
            node.GetNodes(nodes, typeFilter);

            if (string.IsNullOrEmpty(filter))
            {
                _browseResult = nodes;
            }
            else
            {
                Regex regex = new Regex("^" + Regex.Escape(filter).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
                _browseResult = nodes.Where(n => regex.IsMatch(n.Name)).ToList();
            }
            return true;
        }

        /// <summary>
        /// One page of the last Browse, at most MAX_BROWSE_ITEMS long; empty past the end.
        /// </summary>
        public BrowseNode[] GetBrowseNodes(int startIndex)
        {
            return _browseResult.Skip(startIndex).Take(MAX_BROWSE_ITEMS).Select(n => new BrowseNode(n)).ToArray();
        }

        /// <summary>
        /// The tag of that source name. A member of a structure tag ("Tank.Level") is not listed
        /// itself: it is made from the structure tag, with the member's address and name in place
        /// of the member placeholders. Array placeholders stay in the names and the address.
        /// </summary>
        public Tag GetTagCreate(string tagTargetName)
        {
            Tag tag;
            if (_tags.TryGetValue(tagTargetName, out tag))
                return tag;

            int separator = tagTargetName.LastIndexOf(_structureSeparator);
            if (separator < 0)
                return null;

            Tag structureTag = GetTagCreate(tagTargetName.Substring(0, separator));
            string memberName = tagTargetName.Substring(separator + 1);
            Structure structure;

            if (structureTag == null || structureTag.Type != TagType.Structure || structureTag.StructureName == null
                || !_tagsSource.Structures.TryGetValue(structureTag.StructureName, out structure) || !structure.ContainsKey(memberName))
                return null;

            Member member = structure[memberName];
            string commUrl = structureTag.CommUrl.Replace(PlaceHolders.MemberCommUrlMarker, member.CommUrl).Replace(PlaceHolders.MemberMarker, member.OriginalName);

            return new Tag(tagTargetName, structureTag.BrowseName + _structureSeparator + member.TargetName,
                structureTag.TargetName + _structureSeparator + member.TargetName, member.Type, structureTag.Size, commUrl, null);
        }

        /// <summary>
        /// The tag of a unique name ("Tank[%%0:3%%].Level"), or null when the tag is gone or a
        /// position lies outside its array dimension.
        /// </summary>
        public Tag FindUniqueElement(string uniqueName)
        {
            Tag tag = GetTagCreate(TagNameConverter.SourceNameFromUniqueName(uniqueName));
            if (tag == null)
                return null;

            int[] sizes = TagNameConverter.GetArraySizesFromBrowseName(tag.BrowseName);
            foreach (KeyValuePair<int, int> indexPosition in TagNameConverter.IndexAndPositionsFromUniqueName(uniqueName))
            {
                if (indexPosition.Key < sizes.Length && indexPosition.Value >= sizes[indexPosition.Key])
                    return null;
            }
            return tag;
        }

        /// <summary>
        /// The unique names of the tags of that type whose source names are closest to the
        /// original one, nearest first, with the original's array positions where these exist.
        /// </summary>
        public string[] GetUniqueNameSuggestions(TagType type, string originalUniqueName)
        {
            string originalSourceName = TagNameConverter.SourceNameFromUniqueName(originalUniqueName);
            int[] positions = TagNameConverter.GetArrayPositionsFromUniqueName(originalUniqueName);

            return _tags.Values.Where(t => t.Type == type)
                .OrderBy(t => EditDistance(t.SourceName.ToUpperInvariant(), originalSourceName.ToUpperInvariant()))
                .Select(t => TagNameConverter.UniqueNameFromSourceName(t.SourceName, positions))
                .Where(uniqueName => FindUniqueElement(uniqueName) != null)
                .Take(MAX_SUGGESTIONS)
                .ToArray();
        }

        /// <summary>
        /// The number of characters to insert, delete or change to turn a into b.
        /// </summary>
        private static int EditDistance(string a, string b)
        {
            int[] row = Enumerable.Range(0, b.Length + 1).ToArray();

            for (int i = 1; i <= a.Length; ++i)
            {
                int diagonal = row[0];
                row[0] = i;
                for (int j = 1; j <= b.Length; ++j)
                {
                    int above = row[j];
                    row[j] = Math.Min(Math.Min(row[j] + 1, row[j - 1] + 1), diagonal + (a[i - 1] == b[j - 1] ? 0 : 1));
                    diagonal = above;
                }
            }
            return row[b.Length];
        }
    }
}
