/*
 * Bridges to the native StudioDataProtection library to turn stored protected strings into usable
 * text. SetDataProtection inspects a validation value to set the static Enabled flag. Decrypt runs
 * the library's first decoding pass and, when protection is on, a second unprotect pass. Init
 * points the library at AppPath, or at a fallback folder for each user, whenever the settings have
 * changed. Static state is shared by every instance, and most calls into the library hold one
 * static mutex.
 */
using System;//Exception
using System.Text;//StringBuilder
using System.Windows.Forms; //Application
using System.IO;//Path
using System.Runtime.InteropServices; // DllImport
using Studio.ADOServer; //Ok
using Studio.ADOServer.ADO; //StDB.Log
using Studio.ADOServer.Miscellaneous; //LogType
namespace Studio.ADOServer
{
	public class StudioDataProtection
	{
		private static string _AppPath = null;

		[DllImport("StudioDataProtection.dll", EntryPoint = "DPInitialize", CharSet = CharSet.Unicode)]
		private static extern bool DPInitialize(int wndParent, String dataProtectionFilePath, bool showDialog);
		[DllImport("StudioDataProtection.dll", EntryPoint = "DPConfigure", CharSet = CharSet.Unicode)]
		private static extern bool DPConfigure(IntPtr wndParent);
		[DllImport("StudioDataProtection.dll", EntryPoint = "DPUnprotect", CharSet = CharSet.Unicode)]
		private static extern IntPtr DPUnprotect(String encrypted, StringBuilder decrypted, Int32 max);
		//#length
		[DllImport("StudioDataProtection.dll", EntryPoint = "DPDeobfuscate", CharSet = CharSet.Unicode)]
		private static extern IntPtr DPDeobfuscate(String encrypted, StringBuilder decrypted, Int32 max);
		//#length
		[DllImport("StudioDataProtection.dll", EntryPoint = "DPIsEnabled", CharSet = CharSet.Unicode)]
		private static extern bool DPIsEnabled();

		public StudioDataProtection()
		{
		}

		public string SetDataProtection(string encryptedValidation)
		{
			string result = encryptedValidation;
			// The buffer is filled with a sentinel text first; if the sentinel is still there
			// after the native call, that call wrote nothing and the input is kept.
			StringBuilder deobfuscated = new StringBuilder(encryptedValidation.Length + 32);
			deobfuscated.Append("Error to remove obfuscation");
			DPDeobfuscate(encryptedValidation, deobfuscated, encryptedValidation.Length + 31);
			String str = deobfuscated.ToString();
			if (str.CompareTo("Error to remove obfuscation") != 0)
			{
				result = str;
			}
			// A value of exactly "Data Protection" turns protection off and is returned as it is;
			// any other value turns it on and goes through Decrypt.
			if (result == "Data Protection")
			{
				Enabled = false;
				return result;
			}
			else
			{
				Enabled = true;
				return Decrypt(encryptedValidation);
			}
		}

		private static readonly Object mutex = new Object();
		public String Decrypt(string encrypted)
		{
			lock (mutex)
			{
				String decrypted = encrypted;
				StringBuilder decryptedBuffer = new StringBuilder(encrypted.Length + 32);
				decryptedBuffer.Append("Error to remove obfuscation");
				DPDeobfuscate(encrypted, decryptedBuffer, encrypted.Length + 31);
				decrypted = decryptedBuffer.ToString();
				if (decrypted.CompareTo("Error to remove obfuscation") == 0)
				{
					StDB.Log(LogType.error, "Error to remove obfuscation");
				}
				// Init runs before the library is asked whether protection is on, so a changed
				// AppPath or Enabled value is applied first.
				Init(false);//will not do for multiple connections #with future change to static for perfomance too
				if (Enabled && DPIsEnabled())
				{
					decryptedBuffer = new StringBuilder(encrypted.Length + 32); //Data Protection Large
					DPUnprotect(decrypted, decryptedBuffer, decrypted.Length + 31); //#length
					decrypted = decryptedBuffer.ToString();
					// An empty result from the unprotect pass counts as a failure and is logged,
					// but it is still returned.
					if (decrypted.Length == 0)
					{
						StDB.Log(LogType.error, "Error to unprotect data");
					}
				}
				return decrypted;
			}
		}

		public bool HasDataProtection()
		{
			lock (mutex)
			{
				Init(false);
				return DPIsEnabled();
			}
		}

		public bool Configure()
		{
			lock (mutex)
			{
				Init(true);
				// Uses the first open form as the dialog parent, so at least one form must be
				// open.
				return DPConfigure(Application.OpenForms[0].Handle);
			}
		}

		private static bool _RequiresInit = true;
		internal static string AppPath
		{
			get { return _AppPath; }
			set
			{
				lock (mutex)
				{
					// Changing AppPath, or Enabled below, marks the library for re-initialization
					// on the next Init.
					if (value != _AppPath)
					{
						_RequiresInit = true;
					}
					_AppPath = value;
				}
			}
		}

		public static bool _Enabled = false;
		internal static bool Enabled
		{
			get { return _Enabled; }
			set
			{
				lock (mutex)
				{
					if (_Enabled != value)
					{
						_RequiresInit = true;
					}
					_Enabled = value;
				}
			}
		}

		private void Init(bool config)
		{
			// Runs when configuring, or when a pending re-initialization coincides with Enabled.
			// The fallback folder under the user's application data is used when configuring, when
			// AppPath is null or fails to initialize, or when protection is expected but the
			// library reports it off.
			if ((config) || ((_RequiresInit) && Enabled))
			{
				if ((((config)
					|| ((((AppPath == null)
						|| !(DPInitialize(0, AppPath, false)))
						|| (Enabled && !DPIsEnabled()))))))
				{
					String dataProtectionFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
					dataProtectionFilePath = Path.Combine(dataProtectionFilePath, "Studio ADO Gateway");
					if (!Directory.Exists(dataProtectionFilePath))
					{
						Directory.CreateDirectory(dataProtectionFilePath);
					}
					DPInitialize(0, dataProtectionFilePath, false);
				}
				// The flag clears only once the library reports protection on, so while it reports
				// off every Init tries again.
				if (DPIsEnabled()) _RequiresInit = false;
			}
		}
	}
}
