/*
 * Data carriers for tag browsing. Member describes one non-structure tag member with renamable
 * target and original names, a comm URL and a type fixed at construction. BrowseNode keeps a
 * read-only snapshot of a TreeNode's name, node type, browse name, array sizes and tag.
 */
using System;
using System.Drawing.Design;
using System.Xml.Serialization;
using TagSourceLibrary;

namespace TagSourceLibrary.Data
{
    [Serializable]
    public class Member
    {
        private string _targetName;
        private string _originalName;
        private TagType _type;
        private string _commUrl;

        public Member()
        {
        }

        /// <summary>
        /// Fields are assigned before the type check, but a Structure type still throws
        /// ArgumentException, so this constructor never yields a structure Member; the
        /// parameterless one leaves Type at the enum default.
        /// </summary>
        public Member(string targetName, string originalName, TagType type, string commUrl)
        {
            _targetName = targetName;
            _originalName = originalName;
            _type = type;
            _commUrl = commUrl;

            if (type == TagType.Structure)
                throw new ArgumentException("Invalid member type", "type");
        }

        public string TargetName
        {
            get
            {
                return _targetName;
            }
            set
            {
                _targetName = value;
            }
        }

        public string OriginalName
        {
            get
            {
                return _originalName;
            }
            set
            {
                _originalName = value;
            }
        }

        public TagType Type
        {
            get
            {
                return _type;
            }
        }
 
        public string CommUrl 
        {
            get { return _commUrl; }
            set { _commUrl = value; } 
        }
    }

    public class BrowseNode
    {
        NodeType _type;
        string _name;
        string _browseName;
        int[] _sizes;
        Tag _tag;
        /// <summary>
        /// Values are copied at construction, so later changes to the TreeNode's fields are not
        /// seen, though Sizes refers to the same array object.
        /// </summary>
        public BrowseNode(TreeNode tnode)
        {
            _name = tnode.Name;
            _type = tnode.Type;
            _browseName = tnode.BrowseName;
            _sizes = tnode.Sizes;
            _tag = tnode.Tag;
        }

        public string Name{get {return _name;}}
        public NodeType Type { get { return _type; } }
        public string BrowseName { get { return _browseName; } }
        public int[] Sizes { get { return _sizes; } }
        public Tag Tag { get { return _tag; } }
    }
}
