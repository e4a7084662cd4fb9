using System;
using System.Collections;
using System.Windows.Forms;
using xmldanet.xmlda;
using Tracer=StudioOpcManaged.XmlClient.Tracer;
using TraceOption=StudioOpcManaged.XmlClient.TraceOption;
using TraceVerbosity=StudioOpcManaged.XmlClient.TraceVerbosity;

namespace xmldanet
{
	/// <summary>
	/// Localizes a node info pointed with a TreeNode.
	/// </summary>
	public class tlNodeInfo
	{
		public BrowseElement parent;
		public ListViewItem[] items;
		/// <summary>
		/// Create a node info to localize a parenttheir lif for fast access to list of leafs, items.
		/// </summary>
		/// <param name="_parent"></param>
		/// <param name="len"></param>
		public tlNodeInfo (BrowseElement _parent, int len)
		{ 
			parent = _parent;
			items = new ListViewItem[len];
		}

	}
	/// <summary>
	/// Converts address space to TreeView with two pane: 
	/// the left for branches and the right for items, and
	/// pupulate the list pane of the ListView control.
	/// </summary>
	public class ShowBrowseTreeList
	{

		/// <summary>
		/// A Service instance to use to browse address space.
		/// </summary>
		private XmlServer Srv;

		/// <summary>
		/// Browse tree view control.
		/// </summary>
		private System.Windows.Forms.TreeView branchesTV;

		/// <summary>
		/// List view control to show items under cursor.
		/// </summary>
		private System.Windows.Forms.ListView itemsLV;
				
		internal TreeViewEventHandler TvEventHandler;

		System.Xml.XmlQualifiedName [] PropIds;
		
		private bool myBrowseModeOneLevel;

		private System.Windows.Forms.ColumnHeader columnHeader1;

		public BrowseTreeProperties btProperties;		

		/// <summary>
		/// Create a ShowBrowseTreeList instance defining outer ressources.
		/// </summary>
		/// <param name="srv"></param>
		/// <param name="tvBranches"></param>
		/// <param name="lvItems"></param>
		public ShowBrowseTreeList (XmlServer srv, System.Windows.Forms.TreeView tvBranches, System.Windows.Forms.ListView lvItems)
		{
			Srv = srv;
			this.branchesTV = tvBranches;
			this.itemsLV = lvItems;
			// One-level mode is the default here, so Show loads only the first level and deeper
			// branches are browsed when selected.
			this.myBrowseModeOneLevel = true;			
			this.branchesTV.Nodes.Clear ();
			this.itemsLV.Items.Clear ();
			this.itemsLV.View = View.SmallIcon;
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader ();
			this.itemsLV.Columns.AddRange
				(new System.Windows.Forms.ColumnHeader[] {this.columnHeader1});
			// The single column spans the list width as it is now; it does not follow later
			// resizes.
			this.columnHeader1.Width = this.itemsLV.Size.Width;

			Images treeImages = new Images ();
			this.ImageList = treeImages.ImageList;
			this.branchesTV.ImageList = this.ImageList;
			this.itemsLV.SmallImageList = this.ImageList;
			this.btProperties = new BrowseTreeProperties ();

			PropIds = new System.Xml.XmlQualifiedName[2];
			PropIds[0] = PropertyNames.dataType;
			PropIds[1] = PropertyNames.accessRights;

			handlerInstall ();
		}
		/// <summary>
		/// Clears event handlers.
		/// </summary>
		public void Dispose ()
		{
			if (branchesTV.Tag != null)
			{
				try
				{
					branchesTV.AfterSelect -= TvEventHandler;
				}
				catch {}
			}
			branchesTV.Tag = null;
		}
		/// <summary>
		/// Install a tvBranches AfterSelect event handler.
		/// </summary>
		private void handlerInstall ()
		{
			// As in ShowBrowseTree, Tag records which instance owns the TreeView's handler, and a
			// previous owner of either class is unhooked first.
			if (Srv != null)
			{
				if (branchesTV.Tag != null)
				{
					if (branchesTV.Tag == this)
						return; // already installed
					if (branchesTV.Tag.GetType () == typeof(ShowBrowseTreeList))
					{
						ShowBrowseTreeList SBTL = (ShowBrowseTreeList)branchesTV.Tag;
						branchesTV.AfterSelect -= SBTL.TvEventHandler;
					}
					else if (branchesTV.Tag.GetType () == typeof (ShowBrowseTree))
					{
						ShowBrowseTree SBT = (ShowBrowseTree)branchesTV.Tag;
						branchesTV.MouseDown -= SBT.TvEventHandler;
					}
				}
				TvEventHandler = new TreeViewEventHandler (tvBranches_AfterSelect);
				branchesTV.AfterSelect += TvEventHandler;				
				branchesTV.Tag = this; // tag is the instance that installed the handler
			}
		}
		/// <summary>
		/// Gets or sets an image list for tvBranches and lvItems.
		/// </summary>
		public ImageList ImageList 
		{
			get { return this.branchesTV.ImageList; }
			set
			{ 
				this.branchesTV.ImageList = value;
				this.itemsLV.SmallImageList = value;
			}
		}
		/// <summary>
		/// If true, only one level (from the current branch) is listed;if false, 
		/// whole  address space is reloaded for the current root branch 
		/// for both branches and items.
		/// </summary>
		public bool BrowseModeOneLevel
		{
			get { return myBrowseModeOneLevel; }
			set{ myBrowseModeOneLevel = value; }
		}
		/// <summary>
		/// Reload an address space from the current branch (which is normally the root), outputs
		/// to branchesTv and itemsLV the name of child branches and leafs (items or properties). 
		/// The list view is clear before populating. 
		/// </summary>
		/// <param name="rootName">Root branch (node) name.</param>
		public OPCError[] Show (string rootName)
		{
			// An empty or null name falls back to a fixed label, so the tree always has exactly
			// one top node.
			if (rootName == null || rootName == "") rootName = "Server Root";
			if (Srv == null)
				throw new Exception ("Server object argument is null");
			this.branchesTV.Nodes.Clear ();
			this.itemsLV.Items.Clear ();
			TreeNode root = new TreeNode 
				(rootName, btProperties.ImageIndexBranch, btProperties.ImageIndexBranchSel, new TreeNode[0]);
			// An empty BrowseElement marks the root as not yet browsed; its default path and name
			// select the server root.
			root.Tag = new BrowseElement ();
			OPCError[] Errors;
			Browse (root, PropIds, myBrowseModeOneLevel, false, true, out Errors);
			this.branchesTV.Nodes.Add (root);
			this.branchesTV.Nodes[0].Expand ();
			// Selecting the root raises AfterSelect, which fills the list view from the root's
			// tlNodeInfo.
			this.branchesTV.SelectedNode = this.branchesTV.Nodes[0];
			if (Errors != null && Errors.Length > 0)
				return Errors;
			return null;
		}

		/// <summary>
		/// Occurs after AfterSelect event on tvBranches(TreeView) control. A node are
		/// browsed for children if it is not yet browsed and childrens are listed in ListView.
		/// </summary>
		private void tvBranches_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// If not yet browsed, browse
			if (e.Node.Tag.GetType () == typeof (BrowseElement))
			{
				OPCError[] Errors;
				// Always browses one level, whatever BrowseModeOneLevel says, since deeper levels
				// load on later selections.
				this.Browse (e.Node, PropIds, true, false, true, out Errors);
			}
			// If leaf, list items.
			if (e.Node.Tag.GetType () == typeof (tlNodeInfo))
			{
				tlNodeInfo tlNInfo = (tlNodeInfo)e.Node.Tag;
				this.itemsLV.Items.Clear ();
				this.itemsLV.Items.AddRange (tlNInfo.items);
			}
			else this.itemsLV.Items.Clear ();
			return;
		}

		/// <summary>
		/// Connects to DA server, browse an address space recursively from given root 
		/// node filling up the browsed nodes' Tag properties. This is a recursive operation.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="propertyNames"></param>
		/// <param name="OneLevelOnly"></param>
		/// <param name="allProperties"></param>
		/// <param name="propertyValues"></param>
		/// <param name="err"></param>
		private void Browse
			(TreeNode parent, System.Xml.XmlQualifiedName[] propertyNames,
			bool OneLevelOnly, bool allProperties, bool propertyValues, out OPCError[] err)
		{
			BrowseElement parBE = (BrowseElement)parent.Tag;
			string CP = null; // Continue point
			this.branchesTV.Cursor = Cursors.WaitCursor;			
			BrowseElement[] bElements;
			try
			{
				bool moreElem;
				// The first call starts with a null continuation point; the server updates CP and
				// sets moreElem while more pages remain.
				this.Srv.Browse
					(propertyNames, btProperties.LocaleID,
					"BrowseAll", parBE.ItemPath, parBE.ItemName, 
					ref CP, 0, browseFilter.all, 
					btProperties.ElementNameFilter, btProperties.VendorFilter, 
					allProperties, propertyValues, true, out bElements, out err, out moreElem);

				while (moreElem)
				{
						BrowseElement[] nextElements;
						OPCError[] nextErr;
						this.Srv.Browse
							(propertyNames, btProperties.LocaleID,
							"BrowseAll", parBE.ItemPath, parBE.ItemName, ref CP, 0, 
							browseFilter.all, 
							btProperties.ElementNameFilter, btProperties.VendorFilter, 
							allProperties, propertyValues, true, out nextElements, out nextErr, out moreElem);
					// Each extra page is appended to the running array. If the first call returned
					// null, bPrev is null and this throws into the catch below.
					if (nextElements != null)
					{
						int cnt;
						BrowseElement[] bPrev = bElements;
						bElements = new BrowseElement [bPrev.Length + nextElements.Length];
						for (cnt = 0; cnt < bPrev.Length; cnt++)
							bElements [cnt] = bPrev [cnt];
						for (int nextCnt = 0; nextCnt < nextElements.Length; nextCnt++)
							bElements [bPrev.Length + nextCnt] = nextElements [nextCnt];
					}
				}
				this.branchesTV.Cursor = Cursors.Arrow;
				// Errors end the browse only when nothing came back; partial results with errors
				// are still shown, and err is then cleared.
				if (err != null && err.Length > 0 && bElements == null)
					return;
			}
			catch (Exception e) 
			{
				this.branchesTV.Cursor = Cursors.Arrow;
				Tracer.Trace (TraceOption.subscription, TraceVerbosity.traceError, 
					e.Message.Length > 0 ? e.Message : string.Format (Strings.ExceptionAtBrowse));
				// Exceptions are traced, not reported: err is null and the node keeps its
				// BrowseElement tag, so selecting it again retries.
				err = null;
				return;
			}
			// Count number of items and child branches
			err = null;
			ArrayList chBranches = new ArrayList (); // Branches need to be listed in TreeView
			ArrayList items = new ArrayList (); // Items to be filled in leaf personal tlBranchInfo structure			
			if (bElements != null)
			{
				// Only plain items without children go to the list view; anything with children,
				// items included, becomes a tree branch.
				foreach (BrowseElement be in bElements)
					if (be.IsItem && !be.HasChildren)
						items.Add (be);
					else chBranches.Add (be);
			}
			tlNodeInfo ti = new tlNodeInfo (parBE, items.Count);
			// Replacing the tag marks this node as browsed, so AfterSelect won't browse it again.
			parent.Tag = ti;				
			// Populate items in leaf tag
			for (int itIdx = 0; itIdx < items.Count; itIdx++)
			{
				BrowseElement iBE = (BrowseElement)items[itIdx];
				ti.items [itIdx] = new ListViewItem ();
				ti.items [itIdx].Tag = iBE;
				string ItemName = iBE.Name;
				if (ItemName == null) 
					ItemName = iBE.ItemName;
				ti.items [itIdx].Text = ItemName;
				int itIcon = btProperties.ImageIndexItem;
				// Only the first accessRights property decides the icon; an unknown or null value
				// keeps the plain item icon.
				if (iBE.Properties != null)
					foreach(ItemProperty ip in iBE.Properties)
						if (ip.Name == PropertyNames.accessRights)
						{
							if (ip.Value == null)
							{
								itIcon = btProperties.ImageIndexItem;
								break;
							}
							if (ip.Value.ToString () == AccessRightsValue.readable)
							{
								itIcon = btProperties.ImageIndexR;
								break;
							}
							if (ip.Value.ToString () == AccessRightsValue.writable)
							{
								itIcon = btProperties.ImageIndexW;
								break;
							}
							if (ip.Value.ToString () == AccessRightsValue.readWritable)
							{
								itIcon = btProperties.ImageIndexRW;
								break;
							}
							break;
						}
				ti.items [itIdx].ImageIndex = itIcon;
			}
			TreeNode[] childBranches = new TreeNode[chBranches.Count];
			for (int brIdx = 0; brIdx < chBranches.Count; brIdx ++)
			{
				BrowseElement chBE = (BrowseElement)chBranches[brIdx];
				string ChBName = chBE.Name;
				// Display name falls back to ItemName when the server gives no Name.
				if (ChBName == null) ChBName = chBE.ItemName;
				childBranches [brIdx] = new TreeNode (ChBName, 
					btProperties.ImageIndexBranch,  btProperties.ImageIndexBranchSel, new TreeNode[0]);
				childBranches [brIdx].Tag = chBE;					
				parent.Nodes.Add (childBranches [brIdx]);
				// Child branches keep their BrowseElement tag, so in one-level mode they are
				// browsed when selected.
				if (OneLevelOnly || !chBE.HasChildren)
					continue;
				
				// Recursion reuses err; the first child browse that reports errors stops the
				// remaining siblings, which stay unbrowsed.
				Browse (childBranches [brIdx], propertyNames, OneLevelOnly, allProperties, propertyValues, out err);
				
				if (err != null && err.Length > 0)
					return;
			}
		}
	}
}
