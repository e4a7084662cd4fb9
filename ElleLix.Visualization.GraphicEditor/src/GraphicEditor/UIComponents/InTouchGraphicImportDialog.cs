/*
 * Shows a picker for symbols found under a chosen folder, with a tree of hierarchy folders on the
 * left and 64x64 thumbnails on the right. The constructor reads the tree layout from a binary file
 * in the Symbols subfolder. It then scans each symbol subfolder's data file, xml and bmp into a
 * key-sorted list, and that list's order also fixes the thumbnail image indices. Selecting a tree
 * node lists the symbols whose hierarchy path equals the node's Tag, and selecting a thumbnail
 * records that symbol's xml path for callers to read after closing, along with localized xml files
 * found in locale-number folders. Window size, position and splitter distance are kept in the
 * editor's shared ambient data between openings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
	/// <summary>
	/// The caller's result is SymartSymbolXmlFile, which is set from the last thumbnail selected
	/// and emptied by Cancel.
	/// </summary>
	public class InTouchGraphicImportDialog : System.Windows.Forms.Form
	{
		private System.Drawing.Font m_uiFont;
		/// <summary>
		/// Full paths of localized xml files, rebuilt by each call to the localized-file getters.
		/// </summary>
		private System.Collections.ArrayList m_smartSymbolLocalizedXmlFiles;
		private System.Collections.Generic.List<System.Int32> m_localeList;
		/// <summary>
		/// Maps hierarchy path plus symbol name to SmartSymbolInfo, sorted by key. Its index order
		/// equals the ThumbnailList order and is stored in list item Tags, so it must not change
		/// after BuildImageList.
		/// </summary>
		private System.Collections.SortedList m_SymbolList;
		private aaSelectSymbolPreferences m_preferences;
		private ElleLix.Visualization.GraphicEditor.aaGraphicEditorForm m_graphicEditor;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.TreeView tvFolders;
		private System.Windows.Forms.ListView listViewGraphics;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ImageList ThumbnailList;
		private System.Windows.Forms.ImageList imlTree;
		/// <summary>
		/// Xml path of the chosen symbol, or empty if none was chosen or Cancel was pressed.
		/// </summary>
		private System.String m_smartSymbolXmlFile = "";
		/// <summary>
		/// Root folder given to the constructor; locale folders are looked up directly beneath it.
		/// </summary>
		private System.String m_selectedPath = "";

		public InTouchGraphicImportDialog(System.String selectedPath, ElleLix.Visualization.GraphicEditor.aaGraphicEditorForm graphicEditor)
		{
			InitializeComponent();
			m_graphicEditor = graphicEditor;
			m_uiFont = new Font("Tahoma", 8f);
			this.Font = m_uiFont;
			listViewGraphics.SelectedIndexChanged += new EventHandler(listViewGraphics_SelectedIndexChanged);
			// Without a Symbols folder the tree gets only two default roots and m_SymbolList stays
			// null, so selecting a node lists nothing.
			string symbolsDir = selectedPath + "\\Symbols";
			m_selectedPath = selectedPath;
			if (Directory.Exists(symbolsDir))
			{
				PopulateTree(symbolsDir + "\\Symbols.");
				BuildSmartSymbolList(symbolsDir);
			}
			else
			{
				Initialize_tvFolders();
			}
			// Runs after InitializeComponent so that saved size and splitter distance replace the
			// designer defaults.
			InitializeSelectDialogPreferences();
		}

		/// <summary>
		/// Drops the last segment of a "/"-terminated path by searching for "/" from before the
		/// trailing one: "A/B/" becomes "A/", and "A/" becomes "".
		/// </summary>
		private System.String RemoveOneLevelFromPath(System.String sPath)
		{
			return sPath.Substring(0, sPath.LastIndexOf("/", sPath.Length - 2) + 1);
		}

		/// <summary>
		/// Builds the folder tree from a binary file: two Int32 header values, then for each node
		/// an Int32 level, an Int32 template flag, a length-prefixed string and one more Int32.
		/// Each node's key and Tag is its full path with "/" after every segment.
		/// </summary>
		private void PopulateTree(System.String sFilename)
		{
			if (!File.Exists(sFilename))
			{
				// If the layout file is missing, two default roots are added, and they get no Tag.
				string rootName = aaGraphicEditorResource.GetString("InTouchGraphicImportDialog.ElleLixSymbols");
				tvFolders.Nodes.Add(rootName + "/", rootName, 0, 0);
				rootName = aaGraphicEditorResource.GetString("InTouchGraphicImportDialog.InTouchSymbols");
				tvFolders.Nodes.Add(rootName + "/", rootName, 0, 0);
				return;
			}
			using (StreamReader streamReader = new StreamReader(sFilename))
			{
				int previousLevel = 0;
				TreeNode parentNode = null;
				TreeNode currentNode = null;
				string currentPath = "";
				// Code page 0 selects the system default code page, which ReadString uses to
				// decode each name's bytes after its 7-bit encoded length.
				Encoding encoding = Encoding.GetEncoding(0);
				BinaryReader reader = new BinaryReader(streamReader.BaseStream, encoding);
				int version = reader.ReadInt32();
				int nodeCount = reader.ReadInt32();
				for (int index = 0; index < nodeCount; index++)
				{
					int level = reader.ReadInt32();
					int isTemplate = reader.ReadInt32();
					string name = reader.ReadString();
					int reserved = reader.ReadInt32();
					// Level 0 starts a new root and resets the running path to just that name.
					if (level == 0)
					{
						parentNode = null;
						currentPath = name + "/";
						currentNode = tvFolders.Nodes.Add(currentPath, name, 0, 0);
						previousLevel = level;
					}
					else
					{
						// Same level means a sibling: it gets the same parent, and the previous
						// name is stripped from the path.
						if (level == previousLevel)
						{
							parentNode = currentNode.Parent;
							currentPath = RemoveOneLevelFromPath(currentPath);
						}
						else if (level > previousLevel)
						{
							// Any deeper level is attached as a child of the current node,
							// whatever the size of the jump.
							parentNode = currentNode;
						}
						else
						{
							// Climbs levelsUp + 1 parents. For levels 0,1,2 giving path "A/B/C/",
							// a next node at level 1 moves up from C to B and then A and strips
							// the path to "A/", so the new node becomes "A/D/".
							int levelsUp = previousLevel - level;
							parentNode = currentNode.Parent;
							currentPath = RemoveOneLevelFromPath(currentPath);
							while (levelsUp-- != 0)
							{
								parentNode = parentNode.Parent;
								currentPath = RemoveOneLevelFromPath(currentPath);
							}
						}
						currentPath = currentPath + name + "/";
						// Image 2 is the template icon; other nodes use the folder icon 0.
						if (isTemplate != 0)
						{
							currentNode = parentNode.Nodes.Add(currentPath, name, 2, 2);
						}
						else
						{
							currentNode = parentNode.Nodes.Add(currentPath, name, 0, 0);
						}
						previousLevel = level;
					}
					// PopulateListViewFromSelection compares this Tag with each symbol's hierarchy
					// path.
					currentNode.Tag = currentPath;
					currentNode.Expand();
				}
				reader.Close();
			}
		}

		/// <summary>
		/// Each subfolder of Symbols is one symbol candidate. Its binary "symbol" file gives the
		/// name and hierarchy path, and it is kept only if symbol.xml and symbol.bmp both exist.
		/// </summary>
		private void BuildSmartSymbolList(System.String sSymbolsDir)
		{
			string[] symbolDirs = Directory.GetDirectories(sSymbolsDir);
			m_SymbolList = new SortedList();
			for (int index = 0; index < symbolDirs.Length; index++)
			{
				string dataFile = symbolDirs[index] + "\\symbol";
				string symbolName = "";
				string hierarchyPath = "";
				string guid = "";
				string templateName = "";
				if (File.Exists(dataFile))
				{
					using (StreamReader streamReader = new StreamReader(dataFile))
					{
						Encoding encoding = Encoding.GetEncoding(0);
						BinaryReader reader = new BinaryReader(streamReader.BaseStream, encoding);
						int version = reader.ReadInt32();
						// For any other version, or if the data file is absent, all fields stay
						// empty, so the key is empty. An empty hierarchy path matches no tree Tag,
						// because every Tag ends in "/".
						if (version == 1)
						{
							DeserializeData_v1(reader, out guid, out symbolName, out templateName, out hierarchyPath);
						}
						reader.Close();
						// Appending the template name places the symbol under the template's node,
						// whose path is its parent path plus name plus "/".
						if (templateName != "")
						{
							hierarchyPath = hierarchyPath + templateName + "/";
						}
					}
				}
				string xmlFile = symbolDirs[index] + "\\symbol.xml";
				string imageFile = symbolDirs[index] + "\\symbol.bmp";
				if (File.Exists(xmlFile) && File.Exists(imageFile))
				{
					SmartSymbolInfo symbolInfo = new SmartSymbolInfo(symbolDirs[index], hierarchyPath, symbolName);
					string key = hierarchyPath + symbolName;
					// When two folders give the same key, only the first one found is kept.
					if (!m_SymbolList.ContainsKey(key))
					{
						m_SymbolList.Add(key, symbolInfo);
					}
				}
			}
			// Must run once the list is complete, because thumbnails are appended in list order.
			BuildImageList();
		}

		private void DeserializeData_v1(System.IO.BinaryReader bReader, out System.String sGuid, out System.String sSymbolName, out System.String sTemplateName, out System.String sHierarchyPath)
		{
			sGuid = string.Empty;
			sSymbolName = string.Empty;
			sTemplateName = string.Empty;
			sHierarchyPath = string.Empty;
			sGuid = DeserializeCString(bReader);
			sSymbolName = DeserializeCString(bReader);
			sTemplateName = DeserializeCString(bReader);
			sHierarchyPath = DeserializeCString(bReader);
		}

		/// <summary>
		/// Reads a string with an escalating length prefix. One byte is used as the length unless
		/// it is 0xFF; then a UInt16 follows, and if that is 0xFFFF a UInt32 follows. For example,
		/// 0x05 reads 5 bytes, and 0xFF followed by 300 as a UInt16 reads 300 bytes; a length of
		/// zero gives an empty string.
		/// </summary>
		private string DeserializeCString(System.IO.BinaryReader bReader)
		{
			uint length = bReader.ReadByte();
			if (length == 0xFFu)
			{
				length = bReader.ReadUInt16();
				if (length == 0xFFFFu)
				{
					length = bReader.ReadUInt32();
				}
			}
			if (length > 0u)
			{
				byte[] bytes = bReader.ReadBytes((int)length);
				Encoding encoding = Encoding.GetEncoding(0);
				return encoding.GetString(bytes);
			}
			return string.Empty;
		}

		/// <summary>
		/// Appends one thumbnail per symbol in SortedList index order, so image index i belongs to
		/// the symbol at index i.
		/// </summary>
		private void BuildImageList()
		{
			for (int index = 0; index < m_SymbolList.Count; index++)
			{
				string key = (string)m_SymbolList.GetKey(index);
				SmartSymbolInfo symbolInfo = (SmartSymbolInfo)m_SymbolList[key];
				// An unreadable bmp makes Image.FromFile throw, and nothing here catches it, so
				// the exception leaves the constructor. The source image is disposed once its
				// thumbnail copy is drawn.
				using (Image image = Image.FromFile(symbolInfo.ImageFilePath()))
				{
					ThumbnailList.Images.Add(key, CreateFormattedImage(image));
				}
			}
		}

		/// <summary>
		/// Shows every symbol whose hierarchy path equals the node's Tag, ignoring case.
		/// </summary>
		private void PopulateListViewFromSelection(System.Windows.Forms.TreeNode tnSelected)
		{
			listViewGraphics.SuspendLayout();
			listViewGraphics.Clear();
			listViewGraphics.View = View.LargeIcon;
			listViewGraphics.MultiSelect = false;
			listViewGraphics.Sorting = SortOrder.None;
			if (m_SymbolList != null)
			{
				for (int index = 0; index < m_SymbolList.Count; index++)
				{
					SmartSymbolInfo symbolInfo = (SmartSymbolInfo)m_SymbolList.GetByIndex(index);
					if (symbolInfo.m_HierarchyPath.ToLower() == (tnSelected.Tag as string).ToLower())
					{
						// The image index and the Tag are both the SortedList index, so the
						// selection handlers can find the symbol again.
						ListViewItem item = listViewGraphics.Items.Add(symbolInfo.m_Name, index);
						item.Tag = index;
					}
				}
			}
			listViewGraphics.ResumeLayout();
			// Clear also removes any selection, so this disables OK until a thumbnail is picked.
			btnOK.Enabled = listViewGraphics.SelectedItems.Count > 0;
		}

		public System.String SymartSymbolXmlFile
		{
			get { return m_smartSymbolXmlFile; }
		}

		/// <summary>
		/// Rebuilt on each read from folder names under m_selectedPath. Names containing "Symbols"
		/// are skipped; the rest are kept if they parse as an integer that CultureInfo accepts as a
		/// culture ID, so a folder "1031" gives 1031. Parse or culture errors are swallowed, and
		/// the folder is ignored.
		/// </summary>
		public System.Collections.Generic.List<System.Int32> SmartSymbolLocaleList
		{
			get
			{
				string[] dirs = Directory.GetDirectories(m_selectedPath);
				if (dirs.Length != 0)
				{
					m_localeList = new List<int>();
				}
				for (int index = 0; index < dirs.Length; index++)
				{
					int separator = dirs[index].LastIndexOf("\\");
					string dirName = dirs[index].Substring(separator + 1);
					int localeId = 0;
					bool isValidCulture = false;
					if (!dirName.Contains("Symbols"))
					{
						try
						{
							localeId = int.Parse(dirName);
							CultureInfo culture = new CultureInfo(localeId);
							isValidCulture = true;
						}
						catch
						{
						}
					}
					if (localeId > 0 & isValidCulture)
					{
						m_localeList.Add(localeId);
					}
				}
				return m_localeList;
			}
		}

		public System.Collections.ArrayList SymartSymbolLocalizedXmlFiles
		{
			get
			{
				// Removes the last 11 characters, the length of "\symbol.xml", and then keeps the
				// last folder name; for ...\Symbols\Tank\symbol.xml this gives "Tank".
				string symbolDirName = m_smartSymbolXmlFile.Substring(0, m_smartSymbolXmlFile.Length - 11);
				int separator = symbolDirName.LastIndexOf("\\");
				symbolDirName = symbolDirName.Substring(separator + 1);
				List<int> localeList = SmartSymbolLocaleList;
				if (localeList != null && localeList.Count > 0)
				{
					m_smartSymbolLocalizedXmlFiles = new ArrayList();
				}
				for (int index = 0; index < localeList.Count; index++)
				{
					int localeId = localeList[index];
					string[] files = Directory.GetFiles(m_selectedPath + "\\" + localeId.ToString());
					bool found = false;
					int fileIndex = 0;
					while (!found && fileIndex < files.Length)
					{
						// Picks the first file, in GetFiles order, whose full path contains the
						// symbol folder name; the match is case-sensitive and by substring.
						if (files[fileIndex].IndexOf(symbolDirName) >= 0)
						{
							found = true;
						}
						else
						{
							fileIndex++;
						}
					}
					if (found)
					{
						m_smartSymbolLocalizedXmlFiles.Add(files[fileIndex]);
					}
				}
				return m_smartSymbolLocalizedXmlFiles;
			}
		}

		/// <summary>
		/// Same search as SymartSymbolLocalizedXmlFiles, but it also returns the locale of each
		/// file found. pLocaleList[i] belongs to the i-th returned file, and locales without a
		/// match appear in neither list.
		/// </summary>
		public System.Collections.ArrayList GetSymartSymbolLocalizedXmlFiles(out System.Collections.Generic.List<System.Int32> pLocaleList)
		{
			string symbolDirName = m_smartSymbolXmlFile.Substring(0, m_smartSymbolXmlFile.Length - 11);
			int separator = symbolDirName.LastIndexOf("\\");
			symbolDirName = symbolDirName.Substring(separator + 1);
			List<int> localeList = SmartSymbolLocaleList;
			pLocaleList = new List<int>();
			if (localeList != null && localeList.Count > 0)
			{
				m_smartSymbolLocalizedXmlFiles = new ArrayList();
				for (int index = 0; index < localeList.Count; index++)
				{
					int localeId = localeList[index];
					string[] files = Directory.GetFiles(m_selectedPath + "\\" + localeId.ToString());
					bool found = false;
					int fileIndex = 0;
					while (!found && fileIndex < files.Length)
					{
						if (files[fileIndex].IndexOf(symbolDirName) >= 0)
						{
							found = true;
						}
						else
						{
							fileIndex++;
						}
					}
					if (found)
					{
						m_smartSymbolLocalizedXmlFiles.Add(files[fileIndex]);
						pLocaleList.Add(localeId);
					}
				}
			}
			// With no locales, the list is not rebuilt and the one from an earlier call, possibly
			// null, is returned.
			return m_smartSymbolLocalizedXmlFiles;
		}

		/// <summary>
		/// Draws the image centred on a white 64x64 bitmap. Only larger images are shrunk, keeping
		/// the aspect ratio: 128x32 becomes 64x16 at top 24, and 40x20 stays 40x20 at left 12 and
		/// top 22. A null image gives an unpainted bitmap.
		/// </summary>
		private System.Drawing.Bitmap CreateFormattedImage(System.Drawing.Image bmp)
		{
			int thumbnailSize = 64;
			Bitmap thumbnail = new Bitmap(thumbnailSize, thumbnailSize);
			if (bmp != null)
			{
				using (Graphics graphics = Graphics.FromImage(thumbnail))
				{
					graphics.Clear(Color.White);
					float ratio;
					float width;
					float height;
					if (bmp.Width > bmp.Height)
					{
						width = bmp.Width;
						height = bmp.Height;
						if (width > thumbnailSize)
						{
							width = thumbnailSize;
							ratio = (float)bmp.Height / (float)bmp.Width;
							height = width * ratio;
						}
					}
					else
					{
						height = bmp.Height;
						width = bmp.Width;
						if (height > thumbnailSize)
						{
							height = thumbnailSize;
							ratio = (float)bmp.Width / (float)bmp.Height;
							width = height * ratio;
						}
					}
					float left = 0.5f * thumbnailSize - 0.5f * width;
					float top = 0.5f * thumbnailSize - 0.5f * height;
					graphics.DrawImage(bmp, new RectangleF(left, top, width, height), new RectangleF(0f, 0f, (float)bmp.Width, (float)bmp.Height), GraphicsUnit.Pixel);
				}
			}
			return thumbnail;
		}

		/// <summary>
		/// The designer sets this button's DialogResult to OK, so closing here reports OK.
		/// </summary>
		private void btnOK_Click(System.Object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Loads the shared preferences, creating them if absent, and applies any saved window
		/// state. Returns false only when no width has been saved. It also returns true with no
		/// editor or shared data, or after a logged error.
		/// </summary>
		internal System.Boolean InitializeSelectDialogPreferences()
		{
			try
			{
				if (m_graphicEditor != null && m_graphicEditor.SharedAmbientData != null)
				{
					m_preferences = m_graphicEditor.SharedAmbientData.GetData(ElleLix.Visualization.GraphicLibrary.aaSharedAmbientData.aaSharedDataKey.SelectSymbolPreferences) as aaSelectSymbolPreferences;
					if (m_preferences == null)
					{
						m_preferences = new aaSelectSymbolPreferences();
					}
					if (m_preferences != null)
					{
						// Storing this same instance lets SavePreferences update it in place for
						// the next opening.
						m_graphicEditor.SharedAmbientData.SetData(ElleLix.Visualization.GraphicLibrary.aaSharedAmbientData.aaSharedDataKey.SelectSymbolPreferences, m_preferences);
						Size dialogSize = new Size(m_preferences.DlgWidth, m_preferences.DlgHeight);
						// A width of zero means nothing has been saved yet, so the designer size
						// and CenterParent start position remain.
						if (m_preferences.DlgWidth > 0)
						{
							StartPosition = FormStartPosition.Manual;
							Size = dialogSize;
							DesktopLocation = m_preferences.EditorBounds;
							if (m_preferences.FormMaxmizedState)
							{
								WindowState = FormWindowState.Maximized;
							}
							splitContainer1.SplitterDistance = m_preferences.SplitDistance;
							return true;
						}
						return false;
					}
				}
			}
			catch (Exception ex)
			{
				string message = string.Format("Error: SmartSymbol selection dialog session variable settings failed for the following reason: '{0}'", ex.ToString());
				ElleLix.Diagnostics.Logger.LogError(message);
			}
			return true;
		}

		/// <summary>
		/// Copies location, size, maximized state and splitter distance into the shared preferences
		/// object; errors are logged and not rethrown.
		/// </summary>
		private void SavePreferences()
		{
			try
			{
				if (m_graphicEditor != null)
				{
					if (m_graphicEditor.SharedAmbientData == null)
					{
						return;
					}
					if (m_preferences == null)
					{
						m_preferences = new aaSelectSymbolPreferences();
					}
					if (m_preferences != null)
					{
						m_graphicEditor.SharedAmbientData.SetData(ElleLix.Visualization.GraphicLibrary.aaSharedAmbientData.aaSharedDataKey.SelectSymbolPreferences, m_preferences);
						m_preferences.EditorBounds = DesktopLocation;
						m_preferences.DlgHeight = Size.Height;
						m_preferences.DlgWidth = Size.Width;
						bool isMaximized = false;
						if (FormWindowState.Maximized == WindowState)
						{
							isMaximized = true;
						}
						m_preferences.FormMaxmizedState = isMaximized;
						m_preferences.SplitDistance = splitContainer1.SplitterDistance;
					}
				}
			}
			catch (Exception ex)
			{
				string message = string.Format("Error: SmartSymbol selection dialog session variable saving failed for the following reason: '{0}'", ex.ToString());
				ElleLix.Diagnostics.Logger.LogError(message);
			}
		}

		/// <summary>
		/// Saving here covers every way the dialog closes.
		/// </summary>
		protected override void OnClosed(System.EventArgs e)
		{
			SavePreferences();
			base.OnClosed(e);
		}

		/// <summary>
		/// Clearing the path means callers see no symbol chosen after Cancel.
		/// </summary>
		private void btnCancel_Click(System.Object sender, System.EventArgs e)
		{
			m_smartSymbolXmlFile = "";
			Close();
		}

		private void listViewGraphics_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (listViewGraphics.SelectedItems.Count > 0)
			{
				// The item Tag holds the SortedList index set in PopulateListViewFromSelection.
				SmartSymbolInfo symbolInfo = (SmartSymbolInfo)m_SymbolList.GetByIndex((int)listViewGraphics.SelectedItems[0].Tag);
				m_smartSymbolXmlFile = symbolInfo.XmlFilePath();
			}
			btnOK.Enabled = listViewGraphics.SelectedItems.Count > 0;
		}

		/// <summary>
		/// Double-clicking a thumbnail accepts it at once, with result OK.
		/// </summary>
		private void listViewGraphics_DoubleClick(System.Object sender, System.EventArgs e)
		{
			if (listViewGraphics.SelectedItems.Count > 0)
			{
				SmartSymbolInfo symbolInfo = (SmartSymbolInfo)m_SymbolList.GetByIndex((int)listViewGraphics.SelectedItems[0].Tag);
				m_smartSymbolXmlFile = symbolInfo.XmlFilePath();
				SavePreferences();
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Image 0 is the closed folder and image 1 the open folder, as named in the designer image
		/// list.
		/// </summary>
		private void tvFolders_BeforeCollapse(System.Object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			e.Node.SelectedImageIndex = 0;
			e.Node.ImageIndex = 0;
		}

		private void tvFolders_BeforeExpand(System.Object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			e.Node.SelectedImageIndex = 1;
			e.Node.ImageIndex = 1;
		}

		/// <summary>
		/// Any exception from filling the list is discarded, leaving the list as it was when the
		/// exception occurred.
		/// </summary>
		private void tvFolders_AfterSelect(System.Object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			try
			{
				PopulateListViewFromSelection(e.Node);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Adds the two default root nodes used when no Symbols folder exists; these nodes have no
		/// Tag.
		/// </summary>
		private void Initialize_tvFolders()
		{
			string rootName = aaGraphicEditorResource.GetString("InTouchGraphicImportDialog.ElleLixSymbols");
			tvFolders.Nodes.Add(rootName + "/", rootName, 0, 0);
			rootName = aaGraphicEditorResource.GetString("InTouchGraphicImportDialog.InTouchSymbols");
			tvFolders.Nodes.Add(rootName + "/", rootName, 0, 0);
		}

		/// <summary>
		/// The image lists are disposed whatever the value of disposing, and the collections are
		/// only emptied when disposing is true.
		/// </summary>
		protected override void Dispose(System.Boolean disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (m_smartSymbolLocalizedXmlFiles != null)
				{
					m_smartSymbolLocalizedXmlFiles.Clear();
					m_smartSymbolLocalizedXmlFiles = null;
				}
				if (m_localeList != null)
				{
					m_localeList.Clear();
					m_localeList = null;
				}
				if (m_SymbolList != null)
				{
					m_SymbolList.Clear();
					m_SymbolList = null;
				}
			}
			if (ThumbnailList != null)
			{
				ThumbnailList.Dispose();
				ThumbnailList = null;
			}
			if (imlTree != null)
			{
				imlTree.Dispose();
				imlTree = null;
			}
			base.Dispose(disposing);
			// The form's Font is reset before m_uiFont is disposed, so the form no longer refers
			// to the disposed font.
			this.ResetFont();
			if (m_uiFont != null)
			{
				m_uiFont.Dispose();
				m_uiFont = null;
			}
		}

		/// <summary>
		/// Designer layout with the tree and thumbnail list in a split container above a fixed
		/// 36-pixel button row. ThumbnailList uses 64x64 images to match CreateFormattedImage, and
		/// OK starts disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InTouchGraphicImportDialog));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.tvFolders = new System.Windows.Forms.TreeView();
			this.imlTree = new System.Windows.Forms.ImageList(this.components);
			this.listViewGraphics = new System.Windows.Forms.ListView();
			this.ThumbnailList = new System.Windows.Forms.ImageList(this.components);
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.Location = new System.Drawing.Point(3, 3);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this.tvFolders);
			this.splitContainer1.Panel1MinSize = 140;
			this.splitContainer1.Panel2.Controls.Add(this.listViewGraphics);
			this.splitContainer1.Panel2MinSize = 140;
			this.splitContainer1.Size = new System.Drawing.Size(635, 342);
			this.splitContainer1.SplitterDistance = 221;
			this.splitContainer1.TabIndex = 0;
			// 
			// tvFolders
			// 
			this.tvFolders.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvFolders.HideSelection = false;
			this.tvFolders.ImageIndex = 0;
			this.tvFolders.ImageList = this.imlTree;
			this.tvFolders.Indent = 19;
			this.tvFolders.Location = new System.Drawing.Point(0, 0);
			this.tvFolders.Name = "tvFolders";
			this.tvFolders.SelectedImageIndex = 0;
			this.tvFolders.Size = new System.Drawing.Size(221, 342);
			this.tvFolders.TabIndex = 0;
			this.tvFolders.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvFolders_BeforeExpand);
			this.tvFolders.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvFolders_BeforeCollapse);
			this.tvFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvFolders_AfterSelect);
			// 
			// imlTree
			// 
			this.imlTree.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imlTree.ImageStream");
			this.imlTree.TransparentColor = System.Drawing.Color.Magenta;
			this.imlTree.Images.SetKeyName(0, "Folder");
			this.imlTree.Images.SetKeyName(1, "FolderExpanded");
			this.imlTree.Images.SetKeyName(2, "EllelixTemplate");
			// 
			// listViewGraphics
			// 
			this.listViewGraphics.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewGraphics.LargeImageList = this.ThumbnailList;
			this.listViewGraphics.Location = new System.Drawing.Point(0, 0);
			this.listViewGraphics.Name = "listViewGraphics";
			this.listViewGraphics.Size = new System.Drawing.Size(410, 342);
			this.listViewGraphics.TabIndex = 0;
			this.listViewGraphics.UseCompatibleStateImageBehavior = false;
			this.listViewGraphics.DoubleClick += new System.EventHandler(this.listViewGraphics_DoubleClick);
			this.listViewGraphics.SelectedIndexChanged += new System.EventHandler(this.listViewGraphics_SelectedIndexChanged);
			// 
			// ThumbnailList
			// 
			this.ThumbnailList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.ThumbnailList.ImageSize = new System.Drawing.Size(64, 64);
			this.ThumbnailList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(641, 384);
			this.tableLayoutPanel1.TabIndex = 4;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnOK);
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 351);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(635, 30);
			this.panel1.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Enabled = false;
			this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnOK.Location = new System.Drawing.Point(470, 4);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = resources.GetString("OKBtn");
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnCancel.Location = new System.Drawing.Point(551, 4);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = resources.GetString("CancelBtn");
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// InTouchGraphicImportDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(641, 384);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.MinimumSize = new System.Drawing.Size(300, 200);
			this.Name = "InTouchGraphicImportDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = resources.GetString("Title.Text");
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
