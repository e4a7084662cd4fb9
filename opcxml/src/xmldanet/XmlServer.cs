using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using xmldanet.xmlda;

namespace xmldanet
{
	/// <summary>
	/// Client of one OPC server at Url: an XML-DA web service (http, https, net.tcp, net.pipe) or
	/// a classic DA server reached through the gateway. The calls are those of OpcXmlDA; this adds
	/// the browse into tree nodes the browse views show, and holds the server's data binds.
	/// </summary>
	public class XmlServer : OpcXmlDA
	{
		/// <summary>
		/// The data binds of this server; cleared when the last bind is cancelled.
		/// </summary>
		internal DataBind DBSubscriptions;

		public XmlServer(string url)
		{
			Url = url;
		}

		/// <summary>
		/// Browses the elements under ItemPath/ItemName (null for the server root) and returns one
		/// tree node per element, named by its Name (else its ItemName), with the BrowseElement in
		/// Tag and the image of a branch or of an item after its access rights. With oneLevel false
		/// the branches are browsed down to their leaves. On errors with no elements, null is
		/// returned and the errors are in Errors.
		/// </summary>
		public TreeNode[] BrowseTree(string ItemPath, string ItemName, bool oneLevel, XmlQualifiedName[] PropertyNames,
			bool ReturnAllProperties, bool ReturnPropertyValues, out OPCError[] Errors)
		{
			BrowseTreeProperties images = new BrowseTreeProperties();
			ArrayList elements = new ArrayList();
			string continuationPoint = null;
			bool moreElements;
			Errors = null;
			do
			{
				BrowseElement[] page;
				OPCError[] pageErrors;
				Browse(PropertyNames, null, "BrowseTree", ItemPath, ItemName, ref continuationPoint, 0, browseFilter.all,
					null, null, ReturnAllProperties, ReturnPropertyValues, true, out page, out pageErrors, out moreElements);
				if (pageErrors != null && pageErrors.Length > 0)
					Errors = pageErrors;
				if (page != null)
					elements.AddRange(page);
			}
			while (moreElements);

			if (Errors != null && elements.Count == 0)
				return null;
			Errors = null;

			TreeNode[] nodes = new TreeNode[elements.Count];
			for (int i = 0; i < nodes.Length; i++)
			{
				BrowseElement element = (BrowseElement)elements[i];
				int image = images.ImageIndexBranch;
				int imageSel = images.ImageIndexBranchSel;
				if (element.IsItem && !element.HasChildren)
				{
					image = images.ImageIndexItem;
					if (element.Properties != null)
					{
						foreach (ItemProperty property in element.Properties)
						{
							if (property.Name != xmldanet.PropertyNames.accessRights || property.Value == null)
								continue;
							string rights = property.Value.ToString();
							if (rights == AccessRightsValue.readable) image = images.ImageIndexR;
							else if (rights == AccessRightsValue.writable) image = images.ImageIndexW;
							else if (rights == AccessRightsValue.readWritable) image = images.ImageIndexRW;
							break;
						}
					}
					imageSel = image;
				}
				nodes[i] = new TreeNode(element.Name != null ? element.Name : element.ItemName, image, imageSel);
				nodes[i].Tag = element;
				if (!oneLevel && element.HasChildren)
				{
					TreeNode[] children = BrowseTree(element.ItemPath, element.ItemName, false, PropertyNames,
						ReturnAllProperties, ReturnPropertyValues, out Errors);
					if (Errors != null)
						return null;
					nodes[i].Nodes.AddRange(children);
				}
			}
			return nodes;
		}
	}
}
