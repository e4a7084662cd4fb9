using System;
using System.IO;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor
{
	public class FileSystem
	{
		public event FileCopyHandler FileCopied;
		public delegate void FileCopyHandler(string Filename, long TotalBytesCopied, ref bool Cancel);

		/// <summary>
		/// Sums file sizes under Path with the same skip rules as CopyDirectory, so it can serve as
		/// the total when reporting copy progress.
		/// </summary>
		public static long TotalBytes(string Path)
		{
			long RetVal = 0;

			// Add Files
			foreach (FileInfo info in new DirectoryInfo(Path).GetFiles())
			{
				string sFilename = info.Name.ToLower();
				// The editor's lock file is left out of the total, matched case-insensitively.
				if (sFilename.CompareTo("appedit.lok") != 0)
				{
					RetVal += info.Length;
				}
			}

			// Add folders
			foreach (DirectoryInfo info in new DirectoryInfo(Path).GetDirectories())
			{
				bool bDirMeetsRequirements = true;
				// Only the folder's own files are checked; a subfolder holding intouch.ini is
				// skipped whole, with none of its contents counted.
				foreach (FileInfo subinfo in new DirectoryInfo(info.FullName).GetFiles())
				{
					string sSubFilename = subinfo.Name.ToLower();
					if (sSubFilename.CompareTo("intouch.ini") == 0)
					{
						bDirMeetsRequirements = false;
					}
				}


				if (bDirMeetsRequirements)
				{
					RetVal += TotalBytes(info.FullName);
				}
			}

			return RetVal;
		}
		public void CopyDirectory(string Source, string Destination, out long BytesCopied, out bool Cancel)
		{
			BytesCopied = 0;
			Cancel = false;
			#region ***  Fix destination  ***
			// Later paths are built by plain concatenation, so the trailing separator is required.
			// An empty Destination throws here.
			if (Destination[Destination.Length-1] != Path.DirectorySeparatorChar)
			{
				Destination += Path.DirectorySeparatorChar;
			}

			if (!Directory.Exists(Destination))
			{
				Directory.CreateDirectory(Destination);
			}
			#endregion

			//  Copy Files
			string[] Files;
			Files = Directory.GetFileSystemEntries(Source);
			foreach (string Element in Files)
			{
				// Sub directories
				if (Directory.Exists(Element))
				{
					bool bProceedWithCopyDirectory = true;

					string[] dirFiles = Directory.GetFileSystemEntries(Element);
					foreach (string dirFile in dirFiles)
					{
						string sLocalFilename = Path.GetFileName(dirFile);
						string sFilename = sLocalFilename.ToLower();
						if (sFilename.CompareTo("intouch.ini") == 0)
						{
							bProceedWithCopyDirectory = false;
						}
					}

					if (bProceedWithCopyDirectory)
					{
						long bytescopied;
						//  Recursive Function
						CopyDirectory(Element, Destination+Path.GetFileName(Element), out bytescopied, out Cancel);
						#region ***  Return Values  ***
						if (Cancel)
						{
							break;
						}
						#endregion

						BytesCopied += bytescopied;
					}
				}
					//  Files in directory
				else
				{
                    string sFilePart = Path.GetFileName(Element);
					string sDestFilename = Destination+sFilePart;

					string sLocalFilename = Path.GetFileName(Element);
					string sFilename = sLocalFilename.ToLower();

                    if(sFilename.CompareTo("appedit.lok") != 0)
					{ 
						// A read-only source file aborts the whole copy with an IOException.
						if ((File.GetAttributes(Element) & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
						{
							File.Copy(Element, sDestFilename, true);
						}
						else
						{
							throw new System.IO.IOException("");
						}

						BytesCopied += (new FileInfo(sDestFilename)).Length;
                    
						// TotalBytesCopied counts only bytes copied within this call, so progress
						// restarts inside each subfolder.
						if (FileCopied != null)
						{
							// Reset before each callback so the handler starts from false; true
							// stops this loop and, through the out parameter, every caller's loop.
							Cancel = false;
							FileCopied(sDestFilename, BytesCopied, ref Cancel);
							if (Cancel)
							{
								break;
							}
							// Lets the window repaint and handle a cancel click between files.
							// This runs only when a handler is attached.
							Application.DoEvents();
						}
					}
				}
			}
		}
	}
}
