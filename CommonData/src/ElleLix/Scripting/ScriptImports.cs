/*
 * Keeps one isolated application domain per galaxyName, shared by ScriptImports instances, and
 * loads script libraries into it. InternalInitialize looks up or creates an AppDomainInfo in the
 * static AppDomains table under its lock, first unloading the old entry when its reset count has
 * reached ten or the library directory has changed since creation. It counts each holder in Count.
 * AppDomainInfo builds the domain, creates a ScriptImportsInternal inside it through a remoting
 * proxy, and has it load assemblies and record library timestamps. Library queries forward to that
 * proxy, so Initialize must run before them, and Dispose releases the count that Unload waits on.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting;
using System.Security;
using System.Threading;
using System.Web;
using System.Web.Services;
using System.Xml;
using CommonData;
using System.Collections.Generic;


using ElleLix.Scripting;


namespace ElleLix.Scripting
{
	/// <summary>
	/// The class interface is generated as a dual interface for COM clients, so its public members
	/// can be called from COM.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("4D5C1710-E73C-42C1-A67A-E8934A5D84CF")]
	public class ScriptImports : IDisposable
	{
		/// <summary>
		/// Proxy to the ScriptImportsInternal living in the child domain; the library queries are
		/// forwarded to it and run there.
		/// </summary>
		private ScriptImportsInternal Internal;


		private AppDomainInfo AppDomainInfo;


		/// <summary>
		/// Entry whose Count this instance has incremented, kept so a second Initialize call can
		/// release it before taking a new one.
		/// </summary>
		private AppDomainInfo HeldAppDomainInfo;


		/// <summary>
		/// Throws if AppDomainInfo is null; Unload relies on it being assigned just before this is
		/// read.
		/// </summary>
		public AppDomain AppDomain => this.AppDomainInfo.AppDomain;


		public void Dispose()
		{
			if (this.AppDomainInfo != null)
			{
				// Decremented atomically because Unload polls Count from other threads while
				// holding the table lock.
				Interlocked.Decrement(ref this.AppDomainInfo.Count);
			}
			this.HeldAppDomainInfo = null;

		}


		public void Initialize(string galaxyName, string libraryPath, string repositoryPath)
		{
			this.InternalInitialize(galaxyName, libraryPath, repositoryPath, false);
		}


		public void InitializeAndBumpResetCount(string galaxyName, string libraryPath, string repositoryPath)
		{
			this.InternalInitialize(galaxyName, libraryPath, repositoryPath, true);
		}


		/// <summary>
		/// Releasing the held entry first matters: Unload waits for Count to reach zero, so this
		/// instance's own reference would otherwise block the unload it may trigger.
		/// </summary>
		private void InternalInitialize(string galaxyName, string libraryPath, string repositoryPath, bool bumpResetCount)
		{
			lock (AppDomains.SyncRoot)
			{
				if (this.HeldAppDomainInfo != null)
				{
					Interlocked.Decrement(ref this.HeldAppDomainInfo.Count);
					this.HeldAppDomainInfo = null;
				}
				this.AppDomainInfo = (AppDomains.ContainsKey(galaxyName) ? ((AppDomainInfo)AppDomains[galaxyName]) : null);
				if (this.NeedToUnload(libraryPath))
				{
					// Unload removes the entry and sets AppDomainInfo to null, so the block below
					// then creates a fresh domain. The nested lock is re-entered by the same
					// thread.
					Unload(galaxyName);
				}
				if (this.AppDomainInfo == null)
				{
					this.AppDomainInfo = new AppDomainInfo(galaxyName, libraryPath, repositoryPath);
					AppDomains[galaxyName] = this.AppDomainInfo;
				}
				if (bumpResetCount)
				{
					// Only the bump variant advances the counter; once it equals 10, the next
					// initialization for this galaxyName recreates the domain.
					this.AppDomainInfo.ResetCount++;
				}
				Interlocked.Increment(ref this.AppDomainInfo.Count);
				this.HeldAppDomainInfo = this.AppDomainInfo;
				this.Internal = this.AppDomainInfo.ScriptImportsInternal;
			}
		}


		/// <summary>
		/// The directory time is only compared if a write time was recorded at creation or the
		/// directory exists now. A write newer than the stored UTC time means libraries changed and
		/// the domain must be rebuilt.
		/// </summary>
		private bool NeedToUnload(string libraryPath)
		{
			if (this.AppDomainInfo != null)
			{
				if (this.AppDomainInfo.ResetCount == 10)
				{
					return true;
				}
				if (string.IsNullOrEmpty(libraryPath)==false)
				{
					if (this.AppDomainInfo.LastWriteTime>DateTime.MinValue || Directory.Exists(libraryPath))
					{
						if (Directory.GetLastWriteTimeUtc(libraryPath) > this.AppDomainInfo.LastWriteTime)
						{
							return true;
						}
					}
				}
			}
			return false;
		}


		public void Unload(string galaxyName)
		{
			lock (AppDomains.SyncRoot)
			{
				this.AppDomainInfo = (AppDomains.ContainsKey(galaxyName) ? ((AppDomainInfo)AppDomains[galaxyName]) : null);
				if (this.AppDomainInfo != null)
				{
					// Spins until every holder has called Dispose or re-initialized; the table
					// lock stays held meanwhile, so other initializations wait too.
					while (this.AppDomainInfo.Count > 0)
					{
						Thread.Sleep(10);
					}
					AppDomain.Unload(this.AppDomain);
					AppDomains.Remove(galaxyName);
					this.AppDomainInfo = null;
				}
			}
		}


		public bool DoesLibraryVersionExist(string fullLibraryName)
		{
			return this.Internal.DoesLibraryVersionExist(fullLibraryName);
		}


		public string GetFullLibraryName(string libraryName)
		{
			return this.Internal.GetFullLibraryName(libraryName);
		}


		/// <summary>
		/// Reads the list stored under "Assemblies" in the calling domain's data; it is only set in
		/// domains where LoadImportedLibraries ran, and elsewhere this returns null.
		/// </summary>
		public static IList Assemblies => (IList)AppDomain.CurrentDomain.GetData("Assemblies");


		/// <summary>
		/// Maps galaxyName to AppDomainInfo for all instances; every read and write goes through
		/// SyncRoot.
		/// </summary>
		private static readonly Hashtable AppDomains = new Hashtable();
	}
}


namespace ElleLix.Scripting
{
	/// <summary>
	/// Created inside the child domain and reached through a proxy, so the assemblies it loads
	/// belong to that domain.
	/// </summary>
	internal class ScriptImportsInternal : MarshalByRefObject
	{
		public readonly IList Assemblies = new ArrayList();


		/// <summary>
		/// Static fields are initialized separately in each domain, here from the directory of the
		/// process's main executable.
		/// </summary>
		private static readonly string ExePath = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);


		private static readonly string QuickScriptLibraryPath = Path.Combine(ExePath, "ElleLix.QuickScript.Library.dll");


		/// <summary>
		/// Maps a library name to the UTC last-write time of its .aaslib file, which serves as that
		/// library's version stamp.
		/// </summary>
		private readonly Hashtable Libraries = new Hashtable();


		public void LoadImportedLibraries(string libraryPath, string repositoryPath)
		{
			if (File.Exists(QuickScriptLibraryPath))
			{
				this.Assemblies.Add(Assembly.LoadFrom(QuickScriptLibraryPath));
			}
			// Only the assemblies that define these types are wanted, so script code can reference
			// them.
			Type[] frameworkTypes = new Type[]
			{
				typeof(int),
				typeof(System.Timers.Timer),
				typeof(DataSet),
				typeof(XmlDocument),
				typeof(HttpRequest),
				typeof(WebService)
			};
			foreach (Type type in frameworkTypes)
			{
				this.Assemblies.Add(type.Assembly);
			}

			if (Directory.Exists(libraryPath))
			{
				// A library counts only if its XML has a scriptLibrary root with name and vendor
				// children; the DLL is then expected at repositoryPath, vendor folder, name.dll.
				foreach (string xmlFile in Directory.GetFiles(libraryPath, "*.xml"))
				{
					XmlDocument xmlDocument = new XmlDocument();
					xmlDocument.Load(xmlFile);
					XmlNode libraryNode = xmlDocument.SelectSingleNode("/scriptLibrary");
					if (libraryNode != null)
					{
						XmlNode nameNode = libraryNode["name"];
						if (nameNode != null)
						{
							XmlNode vendorNode = libraryNode["vendor"];
							if (vendorNode != null)
							{
								string libraryName = nameNode.InnerText;
								string aaslibPath = Path.Combine(libraryPath, Path.GetFileNameWithoutExtension(xmlFile) + ".aaslib");
								DateTime lastWriteTime = File.GetLastWriteTime(aaslibPath).ToUniversalTime();
								string assemblyPath = string.Format("{0}\\{1}\\{2}.dll", repositoryPath, vendorNode.InnerText, libraryName);
								// A DLL that fails to load is skipped, and because the timestamp
								// is recorded only after a successful load, it also never appears
								// in Libraries.
								try
								{
									this.Assemblies.Add(Assembly.LoadFrom(assemblyPath));
									this.Libraries[libraryName] = lastWriteTime;
								}
								catch
								{
								}
							}
						}
					}
				}
			}
			AppDomain.CurrentDomain.SetData("Assemblies", this.Assemblies);
		}


		public bool DoesLibraryVersionExist(string fullLibraryName)
		{
			// Takes the text before the first comma as the name, then rebuilds the full name from
			// the stored timestamp, so the check fails if the library reloaded with a different
			// time.
			string libraryName = fullLibraryName.Split(new char[]
			{
				','
			})[0];
			return this.Libraries.Contains(libraryName) && this.GetFullLibraryName(libraryName) == fullLibraryName;
		}


		public string GetFullLibraryName(string libraryName)
		{
			// Produces the name, a comma, then the stored timestamp in M/d/yyyy HH:mm:ss form; an
			// unknown name leaves the part after the comma empty.
			return string.Format("{0},{1:M/d/yyyy HH:mm:ss}", libraryName, this.Libraries[libraryName]);
		}
	}
}


namespace ElleLix.Scripting
{
	[Serializable]
	internal class AppDomainInfo
	{
		public readonly AppDomain AppDomain;


		public readonly ScriptImportsInternal ScriptImportsInternal;


		public int ResetCount;


		/// <summary>
		/// Number of ScriptImports instances currently holding this domain.
		/// </summary>
		public int Count;


		/// <summary>
		/// MinValue stays when the library directory did not exist at creation, which lets
		/// NeedToUnload skip the time check.
		/// </summary>
		public DateTime LastWriteTime = DateTime.MinValue;
		public AppDomainInfo(string galaxyName, string libraryPath, string repositoryPath)
		{
		
			//Check for custom path. could be null or empty in case of Server scens.
			string strCustomPath = CommonAssemblies.Instance.customPath;

			//Get custom common directory.
			String strCommonPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

			AppDomainSetup appDomainSetup = new AppDomainSetup();

			// The embedded configuration is used only when the registry-based common path equals
			// this assembly's own directory. Reading CommonAssemblies.Instance here runs its
			// registry and XML loading on first use.
			if (!string.IsNullOrEmpty(strCustomPath) && string.Equals(strCustomPath, strCommonPath))
			{
				string strConfigFile = string.Empty;

				using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ElleLix.Scripting.ScriptImportsAppDomain.config"))
				{
					if (stream != null)
					{
						using (StreamReader streamReader = new StreamReader(stream))
						{
							strConfigFile = streamReader.ReadToEnd();
							if (!string.IsNullOrEmpty(strConfigFile))
							{
								XmlDocument xmlConfig = new XmlDocument();
								xmlConfig.LoadXml(strConfigFile);

								//Get "Configuration" XmlNode.
								XmlNode configurationNode = xmlConfig.DocumentElement;
								//Get Runtime childnode from Configuration.
								XmlNode runtimeNode = configurationNode.SelectSingleNode("/configuration/runtime");

                                if (runtimeNode != null)
                                {
                                    //Get AssemblyDependant childnode from Runtime.
                                    XmlNodeList assembliesNodes = runtimeNode.ChildNodes;
                                    if (assembliesNodes.Count > 0)
                                    {
                                        //Get AssemblyDependancy childnode from AssemblyDependant.
                                        XmlNodeList assemblyNodes = assembliesNodes[0].ChildNodes;
                                        if (assemblyNodes.Count > 0)
                                            foreach (XmlNode node in assemblyNodes)
                                            {
                                                //Get inner values from childnode of AssemblyIdentity. i.e 0 index for dependantAssembly node and 1 index for codebase node.
                                                String hrefUriValue = node.ChildNodes[1]?.Attributes["href"]?.Value;

                                                if (!string.IsNullOrEmpty(hrefUriValue))
                                                {
                                                    string strFileName = Path.GetFileName(hrefUriValue);

                                                    string strPartOne = "file://";
                                                    string strPartTwo = strCommonPath;
                                                    string strjoinedStrings = strPartOne + strPartTwo;
                                                    string strNewFilePath = Path.Combine(strjoinedStrings, strFileName);

                                                    node.ChildNodes[1].Attributes["href"].Value = strNewFilePath;
                                                }
                                            }
                                    }
                                }

								strConfigFile = xmlConfig.InnerXml;
							}
						}
					}
				}

				// If the resource is missing or empty, an empty configuration is passed.
				appDomainSetup.SetConfigurationBytes(System.Text.Encoding.UTF8.GetBytes(strConfigFile));

				this.AppDomain = AppDomain.CreateDomain(galaxyName, AppDomain.CurrentDomain.Evidence, appDomainSetup);
			}

			// Fallback when the configuration path was not taken.
			if (AppDomain == null)
			{
				String moduleName = Process.GetCurrentProcess().MainModule.ModuleName;

				// In the w3wp.exe process the domain's base is the code base directory of this
				// assembly; otherwise the probe path lists the parent of the common path and the
				// common path itself.
				if (moduleName.Equals("w3wp.exe", StringComparison.CurrentCultureIgnoreCase))
				{
					string url = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath;
					string directory = Directory.GetParent(url).FullName;

					appDomainSetup.ApplicationBase = directory;
				}
				else
				{
					string privateBinPath = Directory.GetParent(strCommonPath) + ";" + strCommonPath;
					appDomainSetup.PrivateBinPath = privateBinPath;
				}

				this.AppDomain = AppDomain.CreateDomain(galaxyName, null, appDomainSetup);
			}
			// The object is created in the new domain and a proxy is returned, because the type
			// derives from MarshalByRefObject.
			this.ScriptImportsInternal = (ScriptImportsInternal)this.AppDomain.CreateInstanceAndUnwrap(typeof(ScriptImportsInternal).Assembly.GetName().FullName, typeof(ScriptImportsInternal).FullName);

			ILease lease = (ILease)RemotingServices.GetLifetimeService(ScriptImportsInternal);
			// 7300 days is about 20 years, extending the remoting lease so the proxy is not
			// collected while the domain is in use.
			lease.Renew(TimeSpan.FromDays(7300.0));
			this.ScriptImportsInternal.LoadImportedLibraries(libraryPath, repositoryPath);
			this.CopyOptionsToDomain(this.AppDomain);
			if (Directory.Exists(libraryPath))
			{
				// Recorded after loading, so NeedToUnload only reacts to later changes in the
				// directory.
				this.LastWriteTime = Directory.GetLastWriteTimeUtc(libraryPath);
			}
		}


		//Resolves assemblies listed as common assemblies from the custom common path.

		private Assembly AppDomain_AssemblyResolve(Object sender, ResolveEventArgs args)
		{
			//Get assembly name from the incoming event arguments.
			AssemblyName assemblyName = new AssemblyName(args.Name);
			string strAssemblyName = assemblyName.Name;

			//Get the error info.
			ArrayList errorlist;
			var errorAssemblies = CommonAssemblies.Instance.GetErroList(out errorlist);

			//If assemblies is not loaded properly. Avoid smart app.
			if (errorAssemblies)
			{
				return null;
			}

			//If Assembly in not in Common assembly. Fall false.
			if (!CommonAssemblies.Instance.AssembliesList.Contains(strAssemblyName))
			{
				return null;
			}

			//Get the .dll path for assembly name.
			var destPath = System.IO.Path.Combine(CommonAssemblies.Instance.customPath, string.Format("{0}.dll", strAssemblyName));

			//Serious error. Assembly file does not exist between path. Failfast!
			if (!File.Exists(destPath))
			{
				return null;
			}

			//Upon success, load assembly from the .dll path.
			return Assembly.LoadFrom(destPath);
		}

		
		/// <summary>
		/// Forwards the compiler options stored in the creating domain's data so code in the new
		/// domain sees the same value.
		/// </summary>
		void CopyOptionsToDomain(AppDomain domain)
		{
			object strOptions = AppDomain.CurrentDomain.GetData("ElleLix.Scripting.CompilerOptions");
			if (strOptions != null)
			{
				domain.SetData("ElleLix.Scripting.CompilerOptions", strOptions);
			}
		}
	}
}
