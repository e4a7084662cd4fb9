using System;
using System.Windows.Forms;
using xmldanet.xmlda;
using Tracer=StudioOpcManaged.XmlClient.Tracer;
using TraceOption=StudioOpcManaged.XmlClient.TraceOption;
using TraceVerbosity=StudioOpcManaged.XmlClient.TraceVerbosity;

namespace xmldanet
{
	/// <summary>
	/// Converts address space to TreeView with two pane: 
	/// the left for branches and the right for items
	/// </summary>
	public class ShowBrowseTree
	{
		private XmlServer Srv;
		private System.Windows.Forms.TreeView branchesTV;
		private Images treeImages;
		System.Xml.XmlQualifiedName[] PropIds;
		internal MouseEventHandler TvEventHandler;

		private bool myBrowseModeOneLevel;

		public BrowseTreeProperties btProperties;

		/// <summary>
		/// Creates a ShowBrowseTree instance. This makes the methods of this instance
		/// available for use. 
		/// </summary>
		/// <param name="srv">Server object. May be NULL.</param>
		/// <param name="tvBranches">TreView control to be loaded with the server's
		/// hierarchical address space. The whole tree is created in the root node.</param>
		public ShowBrowseTree ( XmlServer srv, System.Windows.Forms.TreeView tvBranches )
		{
			Srv = srv;
			this.branchesTV = tvBranches;
			this.branchesTV.Nodes.Clear ();
			this.treeImages = new Images ();
			this.ImageList = this.treeImages.ImageList;
			this.branchesTV.ImageList = this.ImageList;
			this.btProperties = new BrowseTreeProperties ();

			PropIds = new System.Xml.XmlQualifiedName[2];
			PropIds[0] = PropertyNames.dataType;
			PropIds[1] = PropertyNames.accessRights;
			this.handlerInstall ();
		}

		/// <summary>
		/// Clears event handlers.
		/// </summary>
		public void Dispose ()
		{
			// Tag is set only by handlerInstall, so a null Tag means this instance never hooked
			// MouseDown. Tag is cleared even when another instance owns it.
			if (branchesTV.Tag != null)
			{
				try
				{
					branchesTV.MouseDown -= TvEventHandler;
				}
				catch {}
			}
			branchesTV.Tag = null;
		}
		/// <summary>
		/// Installs a tvBranches MouseDown event handler. Before isnstalling, its removes previous handler.
		/// </summary>
		private void handlerInstall ()
		{
			// With no server there is nothing to browse on demand, so no handler is installed and
			// Tag is left untouched.
			if (Srv != null)
			{
				if (branchesTV.Tag != null)
				{
					if (branchesTV.Tag == this)
						return; // already installed
					else if (branchesTV.Tag.GetType () == typeof(ShowBrowseTree))
					{
						ShowBrowseTree SBT = (ShowBrowseTree)branchesTV.Tag;
						branchesTV.MouseDown -= SBT.TvEventHandler;
					}
					else if (branchesTV.Tag.GetType () == typeof (ShowBrowseTreeList))
					{
						ShowBrowseTreeList SBTL = (ShowBrowseTreeList)branchesTV.Tag;
						// A ShowBrowseTreeList hooks AfterSelect rather than MouseDown, so it must
						// be unhooked from that event.
						branchesTV.AfterSelect -= SBTL.TvEventHandler;
					}					
				}
				// Only one browse view may own the TreeView's handler at a time; the instance that
				// owns it is stored in Tag, so a later instance first unhooks whichever handler
				// the previous owner installed.
				TvEventHandler = new MouseEventHandler (this.branchesTV_MouseDown);
				branchesTV.MouseDown += TvEventHandler;				
				branchesTV.Tag = this; // the instance that has event handler installed
			}
		}
		/// <summary>
		/// Gets or sets an image list.
		/// </summary>
		public System.Windows.Forms.ImageList ImageList 
		{
			get { return this.branchesTV.ImageList; }
			set { this.branchesTV.ImageList = value; }
		}
		/// <summary>
		/// If true, only one level (from the current branch) is listed;if false, 
		/// whole  address space is reloaded for the current root branch 
		/// for both branches and items only when a current branch is changed.
		/// </summary>
		public bool BrowseModeOneLevel
		{
			get { return myBrowseModeOneLevel; }
			set
			{
				myBrowseModeOneLevel = value;
				// Turning one-level mode on hooks on-demand expansion; turning it off unhooks it,
				// since the whole tree is then expected to be loaded by Show.
				if (myBrowseModeOneLevel)
					handlerInstall ();
				else Dispose ();
			}
		}
		public OPCError[] Show(string rootName)
		{
			if (Srv == null)
				throw new Exception ("Server object is null");
			OPCError[] Errors;
			System.Xml.XmlQualifiedName [] PropIds =
				new System.Xml.XmlQualifiedName[]
				{PropertyNames.dataType, PropertyNames.accessRights};
			branchesTV.Cursor = Cursors.WaitCursor;

			// Browses from the server root (null path and name); any error aborts before the
			// existing tree is cleared, so the old view stays visible.
			TreeNode[] root = Srv.BrowseTree (null, null, true, PropIds, false, true, out Errors);
			branchesTV.Cursor = Cursors.Arrow;

			if (Errors != null && Errors.Length > 0)
				return Errors;
			this.branchesTV.Nodes.Clear ();
			this.branchesTV.ImageList = treeImages.ImageList;
			// A non-empty rootName wraps the browsed nodes in a single top node; otherwise they
			// are added directly as top-level nodes.
			if (rootName != null && rootName != "") 
			{
				TreeNode newRoot = new TreeNode (rootName, root);
				this.branchesTV.Nodes.Add (newRoot);
			}
			else this.branchesTV.Nodes.AddRange (root);
			return null;
		}
		/// <summary>
		/// Occurs after MouseDown event on the TreeView. The Mouse position is used to find the node under the mouse 
		/// and to Localize EXPANDABLE node associated with a mouse position. When a node is found, its Expand method
		/// will expand it.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void branchesTV_MouseDown(object sender, MouseEventArgs e)
		{
			// Mouse-down anywhere off a node does nothing.
			TreeNode nd2exp; 
			if ((nd2exp = this.branchesTV.GetNodeAt (e.X, e.Y)) == null) 
				return;
			// Do not look foward to know children of branches leaf, items.
			if (nd2exp.Tag != null && nd2exp.Tag.GetType () == typeof(BrowseElement))
			{
				BrowseElement el = (BrowseElement)nd2exp.Tag;
				// A node is fetched only once: if it already has child nodes, it was expanded
				// before and is not browsed again.
				if (el.HasChildren && nd2exp.Nodes.Count == 0)
				{
					OPCError[] Errors = null;
					TreeNode[] nodes = null;
					try
					{
						this.branchesTV.Cursor = Cursors.WaitCursor;
						nodes = Srv.BrowseTree
							(el.ItemPath, el.ItemName, true, PropIds, false, true, out Errors);
						// On browse errors the node stays without children, so a later click will
						// retry.
						if (Errors != null && Errors.Length > 0)
						{
							this.branchesTV.Cursor = Cursors.Arrow;
							Tracer.Trace (TraceOption.subscription, TraceVerbosity.traceError, string.Format (Strings.ErrorBrowseSubBranch));
							return;
						}
						nd2exp.Nodes.AddRange (nodes);
						this.branchesTV.Cursor = Cursors.Arrow;
					}
					catch (Exception ex)
					{
						this.branchesTV.Cursor = Cursors.Arrow;
						Tracer.Trace (TraceOption.subscription, TraceVerbosity.traceError, 
							ex.Message.Length > 0 ? ex.Message : string.Format (Strings.ExceptionAtBrowse));
						// Exceptions are only traced; the node keeps no children and can be
						// retried.
						Errors = null;
					}
				}
			}
		}
	}
}
