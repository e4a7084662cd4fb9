/*
 * Holds a shared image list of 20 icons on a form, with named static indexes into it. The static
 * Instance is built when the class's statics are initialized. Its constructor localizes, creates
 * the controls from resources and fills the list view with one entry per image, each labelled with
 * its index.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace xmldanet.xmlda
{
	/// <summary>
	/// Form holding the shared image list.
	/// </summary>
	public class Images : System.Windows.Forms.Form
	{
		public System.Windows.Forms.ImageList ImageList;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ListView lvImages;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Indexes into ImageList.Images; they must follow the order of the images in the resource
		/// image stream.
		/// </summary>
		public static readonly int Folder= 0;
		public static readonly int FolderSel = 1;
		public static readonly int Syst = 2;
		public static readonly int SystSel = 3;
		public static readonly int CabCtrl = 4;
		public static readonly int OpenGreen = 5;
		public static readonly int PaperGreen = 6;
		public static readonly int PaperYellow = 7;
		public static readonly int PaperRed = 8;
		public static readonly int Disk = 9;
		public static readonly int ItemIn = 10;
		public static readonly int ItemInSel = 11;
		public static readonly int ItemOut = 12;
		public static readonly int ItemOutSel = 13;
		public static readonly int ItemInOut = 14;
		public static readonly int ItemInOutSel = 15;
		public static readonly int Comp = 16;
		public static readonly int CompSel = 17;
		public static readonly int FolderDot= 18;
		public static readonly int FolderDotOpen = 19;

		/// <summary>
		/// Built during static initialization, so by the time any static field is read the form and
		/// its resources have been loaded.
		/// </summary>
		public static Images Instance = new Images();

		public Images()
		{
			//
			// Required for Windows Form Designer support
			//

			Studio.Libraries.Globalization.Localization.Localize();
			// Must run before ShowAll, which uses the lvImages and ImageList created here.
			InitializeComponent();
            ShowAll();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposing the container also disposes ImageList, which was created inside it.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Form Designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(xmldanet.xmlda.Images));
			this.ImageList = new System.Windows.Forms.ImageList(this.components);
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.lvImages = new System.Windows.Forms.ListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// ImageList
			// 
			this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
			this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.ImageList.Images.SetKeyName(0, "");
			this.ImageList.Images.SetKeyName(1, "");
			this.ImageList.Images.SetKeyName(2, "");
			this.ImageList.Images.SetKeyName(3, "");
			this.ImageList.Images.SetKeyName(4, "");
			this.ImageList.Images.SetKeyName(5, "");
			this.ImageList.Images.SetKeyName(6, "");
			this.ImageList.Images.SetKeyName(7, "");
			this.ImageList.Images.SetKeyName(8, "");
			this.ImageList.Images.SetKeyName(9, "");
			this.ImageList.Images.SetKeyName(10, "");
			this.ImageList.Images.SetKeyName(11, "");
			this.ImageList.Images.SetKeyName(12, "");
			this.ImageList.Images.SetKeyName(13, "");
			this.ImageList.Images.SetKeyName(14, "");
			this.ImageList.Images.SetKeyName(15, "");
			this.ImageList.Images.SetKeyName(16, "");
			this.ImageList.Images.SetKeyName(17, "");
			this.ImageList.Images.SetKeyName(18, "");
			this.ImageList.Images.SetKeyName(19, "");
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// columnHeader3
			// 
			resources.ApplyResources(this.columnHeader3, "columnHeader3");
			// 
			// lvImages
			// 
			this.lvImages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeader4,
																					   this.columnHeader5,
																					   this.columnHeader6});
			resources.ApplyResources(this.lvImages, "lvImages");
			this.lvImages.Name = "lvImages";
			this.lvImages.SmallImageList = this.ImageList;
			this.lvImages.UseCompatibleStateImageBehavior = false;
			this.lvImages.View = System.Windows.Forms.View.SmallIcon;
			// 
			// Images
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lvImages);
			this.Name = "Images";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.ResumeLayout(false);

		}
		#endregion
		// Get All
		public void ShowAll()
		{
			// The 20 matches the image count and the indexes 0 to 19 above, so it must change
			// together with them.
			ListViewItem[] lvItems = new ListViewItem[20];
			for (int i=0; i < lvItems.Length; i++)
			{
				// Item i shows image i with the label "  i"; for example item 5 shows the
				// OpenGreen image labelled "  5".
				lvItems[i] = new ListViewItem("  "+i.ToString(),i);
			}
			lvImages.SmallImageList = ImageList;
			lvImages.Items.AddRange(lvItems);
		}


	}
}
