/*
 * Opens the certificate store window for an application directory. That directory comes from the
 * first command-line argument or, when there are no arguments, from the folder of an .app file
 * chosen in a dialog. The directory is trimmed and checked before the form opens, and if it
 * doesn't exist the program shows a message and exits.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace OPCUAServerCertStore
{
	static class Program
	{
		public static string PROGRAM_TITLE = "OPC UA Server Certificate Store Management";

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			string appDir;
			if (args.Length == 0) {
				// The directory stays blank if the dialog is cancelled, and Directory.Exists
				// rejects that below.
				appDir = "";
				var dialog = new OpenFileDialog();
				dialog.Filter = "Application Files|*.app";
				dialog.Multiselect = false;
				dialog.CheckFileExists = true;
				dialog.CheckPathExists = true;
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					var fileName = dialog.FileName;
					if (File.Exists(fileName))
					{
						appDir = Path.GetDirectoryName(fileName);
					}
				}
			}
			else {
				appDir = args[0];
			}

			appDir = appDir.Trim();
			if (!Directory.Exists(appDir))
			{
				MessageBox.Show("Invalid application directory.", Program.PROGRAM_TITLE);
				return;
			}

			Application.Run(new MainFrm(appDir));
		}
	}
}
