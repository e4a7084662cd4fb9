using System;
using xmldanet.xmlda;

namespace xmldanet
{
	/// <summary>
	/// Settings of a browse view: the image of each kind of node in the shared image list, and
	/// the locale and filters its browse requests send.
	/// </summary>
	public class BrowseTreeProperties
	{
		public int ImageIndexBranch = Images.Folder;
		public int ImageIndexBranchSel = Images.FolderSel;
		/// <summary>An item whose access rights are not known.</summary>
		public int ImageIndexItem = Images.PaperGreen;
		public int ImageIndexR = Images.ItemIn;
		public int ImageIndexW = Images.ItemOut;
		public int ImageIndexRW = Images.ItemInOut;

		public string LocaleID = null;
		public string ElementNameFilter = null;
		public string VendorFilter = null;
	}
}
