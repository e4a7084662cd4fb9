/*
 * Builds a name tree of folders, structures, arrays and tags, keeping each node's children in a
 * case-insensitive dictionary. AddChild links nodes and sets the child's parent. BrowseName walks
 * up through parents to build a path, using '/' after folders and '.' after structures and arrays,
 * and Find walks the same syntax downward. GetNodes lists one level of children filtered by type
 * flags.
 */
using System;
using System.Collections.Generic;
using TagSourceLibrary.Data;

namespace TagSourceLibrary
{
    public class TreeNode
    {
        /// <summary>
        /// Created lazily by AddChild. Null means the node has no children, which HasChildren and
        /// Find rely on.
        /// </summary>
        private Dictionary<string, TreeNode> _children;
        private TreeNode _parent;        
       
        private string _name;
        private NodeType _type;
        private Tag _tag;
        private int[] _sizes = null;

        public TreeNode(string name, NodeType type, TreeNode parent)
        {
            _parent = parent;            
            _type = type;
             // For "Arr[3,4]", ipStart is 3, the text taken is "3,4", the sizes are {3,4} and the
             // stored name is "Arr". The last character is assumed to close the suffix, and
             // Convert.ToInt32 throws on a non-numeric part. A '[' at index zero is not parsed, so
             // the whole name is kept.
             int ipStart = name.IndexOf('[');

             if (ipStart > 0)
             {
                 string sizesText = name.Substring(ipStart + 1, name.Length - ipStart - 2);//gets just the (x,y,z)
                 string[] strSizes = sizesText.Split(',');
                 _sizes = new int[strSizes.Length];

                 for (int i = 0; i < _sizes.Length; ++i)
                 {
                     _sizes[i] = System.Convert.ToInt32(strSizes[i]);
                 }

                 _name = name.Substring(0, ipStart);
             }
             else
             {
                 _name = name;
             }
        }

        /// <summary>
        /// If the name carries sizes, this node becomes the array and the tag goes to one child
        /// built from the stripped name. That child has no sizes and holds the tag, and AddChild
        /// re-parents it to this node.
        /// </summary>
        public TreeNode(string name, Tag tag, TreeNode parent)
            : this(name, NodeType.Tag, parent)
        {
            if (_sizes != null) 
            {
                _type = NodeType.TagArray;

                AddChild(new TreeNode(Name, tag, parent));
            }
            else
            {
                _tag = tag;
            }
        }     
      
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public NodeType Type
        {
            get { return _type; }
        }
                
        public int[] Sizes
        {
            get { return _sizes; }
            set { _sizes = value; }
        }

        public Tag Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public void AddChild(TreeNode child)
        {
            if (_children == null)
            {
                _children = new Dictionary<string, TreeNode>(StringComparer.InvariantCultureIgnoreCase);                
            }
                        
            // Names compare ignoring case, so adding "speed" after "Speed" replaces the earlier
            // child.
            if (_children.ContainsKey(child.Name))
            {
                _children[child.Name] = child;
            }
            else
            {
                _children.Add(child.Name, child);
            }

            child._parent = this;            
        }

        private string RemoveArrayIndex(string memberName)
        {
            int iIndex = memberName.IndexOf('[');

            if (iIndex > 0)
            {
                return memberName.Substring(0, iIndex);
            }

            return memberName;
        }
        
        /// <summary>
        /// The index suffix is dropped, so "Arr[2]" finds node "Arr". The dictionary must already
        /// exist, which Find checks before each call.
        /// </summary>
        public TreeNode FindChild(string childName)
        {
            childName = RemoveArrayIndex(childName);

            if (_children.ContainsKey(childName))
            {
                return _children[childName];
            }
            return null;
        }

        public TreeNode Find(string browseName)
        {
            if (browseName == null || browseName.Length == 0)
            {
                return this;
            }

            if (_children == null)
            {
                return null;
            }

            string[] aFolders = browseName.Split('/');
            TreeNode parent = this;            
            int last = aFolders.Length-1;
                        
            // Each folder segment is resolved by a recursive Find on a one-part path. For
            // "Plant/Motor.Speed", this loop moves to "Plant", then the last segment splits into
            // "Motor" and "Speed".
            for (int iFolder = 0; iFolder < last; ++iFolder)
            {
                parent = parent.Find(aFolders[iFolder]);
                if (parent == null)
                {
                    return null;
                }
            }
            
            //last part
            string[] aStructure = aFolders[last].Split('.');
            int lastStructure = aStructure.Length - 1;

            for (int iStructure = 0; iStructure < lastStructure; ++iStructure)
            {
                if (parent == null)
                {
                    return null;
                }

                if (parent.HasChildren == false)
                {
                    return null;
                }

                // Empty parts, such as those from a leading or doubled '.', leave the current node
                // unchanged.
                if (aStructure[iStructure] != "")
                    parent = parent.FindChild(aStructure[iStructure]);
               
            }

            if (parent == null)
            {
                return null;
            }

            if (parent.HasChildren == false)
            {
                return null;
            }
            
            return parent.FindChild(aStructure[lastStructure]);
        }

        public string BrowseName
        {
            get
            {        
                if (_parent == null)
                {
                    return _name;
                }                        
               
                switch(_parent.Type)
                {
                    case NodeType.Folder:
                        // If the folder's browse name is empty, the break leads to returning the
                        // bare name, so the path gets no leading '/'.
                        if (_parent.BrowseName.Length > 0)
                        {
                            return _parent.BrowseName + "/" + _name;
                        }
                        break;
                    case NodeType.Structure:
                        return _parent.BrowseName + "." + _name;
                    case NodeType.TagArray:
                        // The tag child of an array reports the array's own path instead of adding
                        // its name.
                        if (_type == NodeType.Tag)
                        {
                            return _parent.BrowseName;
                        }
                        return _parent.BrowseName + "." + _name;
                }

                return _name;
            }
        }
                 
        private bool HasChildren
        {
            get { return _children != null; }
        }
                      
        /// <summary>
        /// Appends only direct children whose type shares any flag with the mask, for example Tag |
        /// TagArray.
        /// </summary>
        public void GetNodes(List<TreeNode> endNodes, NodeType type)
        {
            if (_children == null)
            {
                return;
            }

            foreach (TreeNode node in _children.Values)
            {
                if((node.Type & type) != 0)
                {
                    endNodes.Add(node);
                }               
            }
        }
    }
}
