/*
 * Keeps one on-disk graphic symbol repository folder behind a process-wide singleton and exposes
 * operations that return bool and report failure through an errorMessage out parameter. Initialize
 * only records the folder path. The repository itself is opened lazily by PrepareRepository on the
 * first operation that needs it, which sets AppDomain data and script options, builds the shared
 * ConfigurationManager and starts the proxy listener. Every later operation reuses that one
 * _configurationManager until Terminate, or an Initialize with a different folder, logs it out and
 * disposes it. Library import and export go through the manager's package interface, reporting
 * progress to a native callback, and an overwriting import is followed by a recommit of the
 * screens that embed the imported symbols. Change notifications from the proxy monitor are
 * filtered and passed to subscribers through the SymbolChanged event, together with each symbol's
 * size.
 */
using ElleLix.Configuration;
using ElleLix.Configuration.Internal;
using ElleLix.Core;
using ElleLix.IDE;
using ElleLix.IDE.Extensibility;
using ElleLix.Scripting;
using ElleLix.Visualization;
using ElleLix.Visualization.GalaxyRepository;
using ElleLix.Visualization.GraphicConfiguration;
using ElleLix.Visualization.GraphicFileDBManager.Common;
using ElleLix.Visualization.GraphicFileDBManager.GraphicConfiguration;
using ElleLix.Visualization.GraphicFileDBManager.GraphicRepositoy;
using ElleLix.Visualization.GraphicFileDBManager.ImportExport;
using ElleLix.Visualization.GraphicFileDBProvider.Interfaces;
using ElleLix.Visualization.SymbolEditorManager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicToolboxAccess;

namespace ElleLix.Configuration.Edge
{
    public class SymbolManager
    {

        /// <summary>
        /// Node of the folder and symbol tree returned by GetSymbolList. Only name, type, path,
        /// image_path and children are data members, so Id and ParentId never appear in serialized
        /// output. Path and image_path are left out when null.
        /// </summary>
        [DataContract]
        public class TreeElement
        {
            /// <summary>
            /// Holds the folder id or the symbol id. GetSymbolList treats the folder whose Id is 0
            /// as the tree root.
            /// </summary>
            public int Id { get; set; }
            /// <summary>
            /// Id of the containing folder. GetSymbolList reads it only while linking nodes into
            /// the tree.
            /// </summary>
            public int ParentId { get; set; }

            [DataMember(Name = "name", IsRequired = true, Order = 0)]
            public string Name { get; set; }
            [DataMember(Name = "type", IsRequired = true, Order = 1)]
            public string Type { get; set; }
            [DataMember(Name = "path", IsRequired = false, Order = 2, EmitDefaultValue = false)]
            public string Path { get; set; }
            [DataMember(Name = "image_path", IsRequired = false, Order = 3, EmitDefaultValue = false)]
            public string ImagePath { get; set; }
            [DataMember(Name = "children", IsRequired = false, Order = 4, EmitDefaultValue = false)]
            public List<TreeElement> Children { get; set; }

            /// <summary>
            /// Children starts as an empty list so the tree builder can Add without null checks.
            /// Because EmitDefaultValue drops only null, a leaf still serializes an empty children
            /// array.
            /// </summary>
            public TreeElement()
            {
                Children = new List<TreeElement>();
            }
        }

        /// <summary>
        /// Created on first access and then reused. All state below is per instance, so every
        /// caller shares one repository, one symbol folder and one proxy monitor through this
        /// property.
        /// </summary>
        public static SymbolManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SymbolManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// A non-null value means the repository is open. PrepareRepository returns early while it
        /// is set, and Terminate logs it out, disposes it and clears it.
        /// </summary>
        ElleLix.Visualization.GraphicFileDBManager.GraphicConfiguration.ConfigurationManager _configurationManager = null;
        /// <summary>
        /// Set by Initialize. Terminate clears it, and so do the directory failures in
        /// PrepareRepository, which means Initialize must be called again before any further work.
        /// </summary>
        String _symbolFolder = null;
        static SymbolManager _instance = null;
        /// <summary>
        /// Last proxy timestamp consumed by SymbolNotificationChanged. Zero means no notification
        /// has been handled yet.
        /// </summary>
        long previousTimestamp = 0;
        /// <summary>
        /// AppDomain being used
        /// </summary>
        static AppDomain currentDomain = AppDomain.CurrentDomain;
        /// <summary>
        /// Assigned by StartGalaxyRepositoryProxyListener and queried on every change notification
        /// for the proxies changed since previousTimestamp.
        /// </summary>
        IProxyMonitor proxyMonitor = null;

        /// <summary>
        /// Category id of layouts. SymbolNotificationChanged leaves proxies of this category out of
        /// the SymbolChanged event.
        /// </summary>
        internal const int LAYOUT_CATEGORY_ID = 27;

        /// <summary>
        /// Opens the repository on first use and after that returns true without doing anything. On
        /// a first call it creates the folder if needed, sets the AppDomain and script options,
        /// builds the manager, checks that its object database exists, registers the proxy listener
        /// and makes sure the metadata file is present. Every public operation that touches the
        /// repository calls this first.
        /// </summary>
        private bool PrepareRepository(out string errorMessage)
        {
            errorMessage = "";

            if (_configurationManager != null)
            {
                return true;
            }

            // Initialize accepts a folder that does not exist yet as long as its parent does, so
            // the folder is created here. A null _symbolFolder makes CreateDirectory throw, and
            // that lands in the catch below.
            if (!Directory.Exists(_symbolFolder))
            {
                try
                {
                    Directory.CreateDirectory(_symbolFolder);
                }
                catch (Exception e)
                {
                    errorMessage = String.Format("Industrial Graphics Symbol directory '{0}' cannot be created. {1}", _symbolFolder, e.Message);
                    _configurationManager = null;
                    _symbolFolder = null;
                    return false;
                }
            }

            // Checks again after the create attempt, so any path that still is not a directory
            // fails before the manager is constructed.
            if (!Directory.Exists(_symbolFolder))
            {
                errorMessage = String.Format("Industrial Graphics Symbol directory '{0}' was not found", _symbolFolder);
                _configurationManager = null;
                _symbolFolder = null;
                return false;
            }

            // Preparar o SE
            currentDomain.SetData("isEmbeddedSymbolEditor", true);
            // These AppDomain values are set before the manager below is constructed and are not
            // reset anywhere in this class, so they stay in effect for the rest of the process.
            currentDomain.SetData("isEdge", true);
            currentDomain.SetData("symbolFolder", _symbolFolder);

            // Support for syntax for external addressable elements
            ScriptOptions.AllowZeroIndexArray = true;
            // ScriptOptions are static settings, so they apply process-wide from the first
            // successful preparation onward.
            ScriptOptions.AllowExternalArrayMember = true;
            ScriptOptions.ExternalReferenceArrayNotParsed = true;

            // The repository name is the last segment of the folder path. For example,
            // C:\Data\Symbols gives the name Symbols.
            _configurationManager = new ElleLix.Visualization.GraphicFileDBManager.GraphicConfiguration.ConfigurationManager(
                new DirectoryInfo(_symbolFolder).Name,
                _symbolFolder,
                0, 214748,
                214
            );

            // A null object database means the folder did not load as a repository. The manager is
            // logged out and disposed, but unlike the directory failures above, _symbolFolder is
            // kept.
            if (_configurationManager.GObjectDB == null)
            {
                errorMessage = String.Format("Industrial Graphics Symbol directory '{0}' is invalid", _symbolFolder);
                _configurationManager.GalaxyLogout();
                _configurationManager.Dispose();
                _configurationManager = null;
                return false;
            }

            // Runs once for each opened manager, because later calls return at the early check
            // above. Each call registers a new listener that feeds SymbolNotificationChanged.
            StartGalaxyRepositoryProxyListener(_configurationManager);

            // Generate WizardOverrides.metadata file if it does not exists
            try
            {
                // The embedded resource is copied only when the file is missing, so an existing
                // file is never overwritten. Any exception here is swallowed and preparation still
                // reports success.
                string destMetadata = System.IO.Path.Combine(_symbolFolder, "WizardOverrides.metadata");
                if (!System.IO.File.Exists(destMetadata))
                {
                    System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                    string resourceMetadata = "ElleLix.Configuration.Edge.WizardOverrides.metadata";
                    using (Stream inStream = assembly.GetManifestResourceStream(resourceMetadata))
                    using (Stream outStream = new System.IO.FileStream(destMetadata, System.IO.FileMode.Create))
                    {
                        inStream.CopyTo(outStream);
                    }
                }
            }
            catch
            {
                // Continue
            }

            return true;
        }

        /// <summary>
        /// Checks for a repository without opening one. It returns true when the manager is already
        /// open, or when the folder contains a GraphicRepository.meta file at its top level
        /// (subfolders are not searched). FindSymbolByName and GetSymbolName use it so that a
        /// lookup does not create a repository in a folder that has none.
        /// </summary>
        private bool IsRepositoryPrepared()
        {
            if (_configurationManager != null)
            {
                return true;
            }

            if (!Directory.Exists(_symbolFolder))
            {
                return false;
            }
            string[] markerFiles = Directory.GetFiles(_symbolFolder, "GraphicRepository.meta");
            if (markerFiles.Length == 0)
            {
                return false;
            }
            return true;
        }

        private void ClearRepositoryIfEmpty()
        {
        }

        /// <summary>
        /// Calling it again with the same folder, compared case-insensitively, is a no-op that
        /// keeps the open manager. Any other folder first closes the current repository through
        /// Terminate. A folder that does not exist is accepted if its parent exists; for example,
        /// D:\App\Symbols passes when only D:\App is present, and PrepareRepository creates it
        /// later.
        /// </summary>
        public bool Initialize(string symbolFolder, out string errorMessage)
        {
            try
            {
                errorMessage = "";
                if (_symbolFolder != null && _symbolFolder.Equals(symbolFolder, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
                // Terminate also clears _symbolFolder and errorMessage, so an empty argument fails
                // only after the previous repository has been closed.
                Terminate(out errorMessage);
                if (String.IsNullOrEmpty(symbolFolder))
                {
                    errorMessage = "Industrial Graphics Symbol directory was not informed";
                    _symbolFolder = null;
                    return false;
                }
                if (!Directory.Exists(symbolFolder))
                {
                    // The parent is found by appending \.. and normalizing with GetFullPath. A
                    // relative path resolves against the process current directory.
                    String parent = Path.GetFullPath(symbolFolder + "\\..");
                    if (!Directory.Exists(parent))
                    {
                        errorMessage = String.Format("Industrial Graphics Symbol directory '{0}' was not found", symbolFolder);
                        _symbolFolder = null;
                        return false;
                    }
                }
                _symbolFolder = symbolFolder;
                return true;
            }
            catch (Exception e)
            {
                // IsAssignableFrom is called on the thrown type, so it is true when the exception
                // is a TypeLoadException or one of its base types. A subclass of TypeLoadException
                // gets the generic message instead.
                if (e.GetType().IsAssignableFrom(typeof(TypeLoadException)))
                {
                    errorMessage = string.Format("Industrial Graphics dependencies are not compatible with other products.");
                }
                else
                    errorMessage = string.Format("Error to initialize AGRepositoryManager. ({0})", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Always returns true with an empty message, including when nothing is open. GalaxyLogout
        /// is called before Dispose on the open manager.
        /// </summary>
        public bool Terminate(out string errorMessage)
        {
            if (_configurationManager != null)
            {
                _configurationManager.GalaxyLogout();
                _configurationManager.Dispose();
            }
            _configurationManager = null;
            _symbolFolder = null;
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// Builds the tree in four passes: read every folder into a map keyed by id, link each
        /// folder to its parent, attach each symbol to its folder, then sort each folder's
        /// children. The folder with Id 0 becomes the returned root. If no such folder exists, tree
        /// is null and the method still returns true. A folder or symbol whose parent id is not in
        /// the map is left out of the tree.
        /// </summary>
        public bool GetSymbolList(out TreeElement tree, out string errorMessage)
        {
            errorMessage = "";
            if (!PrepareRepository(out errorMessage))
            {
                tree = null;
                return false;
            }
            // Both calls here run outside the try below, so an exception from them reaches the
            // caller instead of becoming an errorMessage. The returned root folder is discarded;
            // the root is found by Id 0 instead.
            _configurationManager.GObjectDB.GetRootFolder();

            int[] folderIds = _configurationManager.GObjectDB.GetAllFolderIds();
            Dictionary<int, TreeElement> map = new Dictionary<int, TreeElement>();
            TreeElement root = null;
            List<TreeElement> lstFolders = new List<TreeElement>();
            try
            {
                foreach (int folderId in folderIds)
                {
                    IGObjectFolder folder = _configurationManager.GObjectDB.GetFolderById(folderId);
                    TreeElement el = new TreeElement { Id = folderId, Type = "Folder", Name = folder.FolderName, ParentId = folder.ParentId };
                    map[el.Id] = el;
                    lstFolders.Add(el);
                }
                // Linking starts only after the map is complete, so the order of the folder ids
                // does not matter. For example, folder 5 with ParentId 0 goes under the root. The
                // root is tested first, so it is never added as a child.
                foreach (TreeElement el in map.Values)
                {
                    if (el.Id == 0)
                    {
                        root = el;
                    }
                    else if (map.ContainsKey(el.ParentId))
                    {
                        map[el.ParentId].Children.Add(el);
                    }
                }

                // Each symbol's folder and name come from GetItemDataFromId, and the symbol is
                // linked only when its folder is in the map.
                int[] symbolIds = _configurationManager.GObjectDB.SymbolDB.GetAllSymbolIds();
                List<TreeElement> lstSymbols = new List<TreeElement>();
                foreach (int symbolId in symbolIds)
                {
                    IGObjectItem symbol;
                    _configurationManager.GObjectDB.GetItemDataFromId(symbolId, out symbol);

                    TreeElement el = new TreeElement { ParentId = symbol.FolderId, Id = symbol.Id, Name = symbol.Name, Type = "Symbol" };
                    // File names are built from the symbol name at the top of the repository
                    // folder. For example, symbol Pump in C:\Syms gives C:\Syms\Pump.aaDisp and
                    // C:\Syms\Pump.prev, and each is set to null if that file does not exist.
                    el.Path = Path.Combine(_symbolFolder, el.Name + ".aaDisp");
                    el.ImagePath = Path.Combine(_symbolFolder, el.Name + ".prev");
                    if (!File.Exists(el.ImagePath))
                    {
                        el.ImagePath = null;
                    }
                    if (!File.Exists(el.Path))
                    {
                        el.Path = null;
                    }
                    if (map.ContainsKey(el.ParentId))
                    {
                        map[el.ParentId].Children.Add(el);
                    }
                }

                // Only folders can have children. The comparer orders by Type first, so "Folder"
                // entries come before "Symbol" entries, and then by Name, with a null name treated
                // as the empty string.
                foreach (TreeElement el in lstFolders)
                {
                    if (el.Children.Count() > 0)
                    {
                        el.Children.Sort(delegate(TreeElement el1, TreeElement el2)
                                         {
                                             int result = el1.Type.CompareTo(el2.Type);
                                             if (result != 0)
                                                 return result;
                                             return (el1.Name ?? "").CompareTo(el2.Name ?? "");
                                         }
                            );
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while building the tree is reported with the folder path, and no
                // partial tree is returned.
                errorMessage = String.Format("Folder '{0}' could not be read. {1}", _symbolFolder, e.Message);
                tree = null;
                return false;
            }
            tree = root;
            return true;
        }

        // Prevents the Symbol Editor to close when the rupository is still being used somewhere
        // Side effect: Warning: references to the galaxy and the package manager will be lost until the application restarts.
        private void UnInitializeRepositoryManager()
        {
            // Each service is unregistered only when the container currently holds an instance of
            // that interface. Without a service container nothing happens.
            ElleLix.IDE.Extensibility.IaaServiceProvider sp = ElleLix.IDE.Services.ServiceContainer;
            if (sp != null)
            {
                ElleLix.IDE.Extensibility.IaaServices servicesNow = sp.Services;

                // Removes the object from the service provider
                object galaxyConfigurationService = servicesNow[typeof(IGalaxyConfiguration)];
                IGalaxyConfiguration galaxyConfiguration = galaxyConfigurationService as IGalaxyConfiguration;
                if (galaxyConfiguration != null)
                {
                    sp.UnregisterService(typeof(IGalaxyConfiguration));
                }

                // Removes the object from the service provider
                object packageManagerService = servicesNow[typeof(IPackageManager)];
                IPackageManager packageManager = packageManagerService as IPackageManager;
                if (packageManager != null)
                {
                    sp.UnregisterService(typeof(IPackageManager));
                }

            }
        }

        /// <summary>
        /// Each call wraps the shared manager in a new RepositoryManager.
        /// UnInitializeRepositoryManager runs only after the style action returns normally; if the
        /// action throws, the catch skips it.
        /// </summary>
        public bool OpenStyleEditor(out string errorMessage)
        {
            try
            {
                errorMessage = "";
                if (!PrepareRepository(out errorMessage))
                {
                    return false;
                }
                RepositoryManager manager = new RepositoryManager(_configurationManager);
                manager.ConfigureStyleLibrary();
                UnInitializeRepositoryManager();
            }
            catch (Exception e)
            {
                errorMessage = "Failed to start style editor, cause was " + e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works like OpenStyleEditor but runs the style import. The services are unregistered
        /// afterwards on success only.
        /// </summary>
        public bool ImportStyles(out string errorMessage)
        {
            try
            {
                errorMessage = "";
                if (!PrepareRepository(out errorMessage))
                {
                    return false;
                }
                RepositoryManager manager = new RepositoryManager(_configurationManager);
                manager.ImportStyleLibrary();
                UnInitializeRepositoryManager();
            }
            catch (Exception e)
            {
                errorMessage = "Failed to import styles, cause was " + e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works like OpenStyleEditor but runs the style export. The services are unregistered
        /// afterwards on success only.
        /// </summary>
        public bool ExportStyles(out string errorMessage)
        {
            try
            {
                errorMessage = "";
                if (!PrepareRepository(out errorMessage))
                {
                    return false;
                }
                RepositoryManager manager = new RepositoryManager(_configurationManager);
                manager.ExportStyleLibrary();
                UnInitializeRepositoryManager();
            }
            catch (Exception e)
            {
                errorMessage = "Failed to export styles, cause was " + e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Prepares the repository, sets the application namespace, resolves the symbol's object
        /// info and opens an editable editor on it through a stand-alone toolbox wrapper. All
        /// exceptions, including those from PrepareRepository, become errorMessage.
        /// </summary>
        public bool OpenSymbolEditor(int symbolID, out string errorMessage)
        {
            try
            {
                errorMessage = "";
                if (!PrepareRepository(out errorMessage))
                {
                    return false;
                }

                // Enable running the SE without the container attached
                aaGraphicContainer.AppNamespace = DefaultNamespaces.Edge;

                // symbolID is passed by ref. The error messages below show whatever value the
                // variable holds after this call.
                IGObjectInfo symbolToOpen = _configurationManager.GetGObjectInfoFromID(ref symbolID);

                if (symbolToOpen == null)
                {
                    errorMessage = String.Format("Symbol '{0}' could not be found.", symbolID);
                    return false;
                }

                // Built with the same arguments as in CreateSymbol and DuplicateSymbol: the symbol
                // folder, the user name "user", the shared manager, no action callback,
                // collaborative check-out and stand-alone mode.
                GraphicToolboxWrapper repositoryWrapper = new GraphicToolboxWrapper(_symbolFolder,
                    "user",
                    _configurationManager, null /* ActionCallback = null */,
                    true, /* bCheckOutCollaboratively = true */
                    true  /* isStandAlone = true */);

                VisualElementEditorManager visualElementEditor = new VisualElementEditorManager(repositoryWrapper, null);

                // Uses the Id from the resolved object info, not the argument, and opens the
                // editor writable.
                visualElementEditor.OpenEditor(symbolToOpen.Id, false /* isReadOnly = false */);
            }
            catch (Exception e)
            {
                // As in Initialize, this is true when the exception is a MissingMethodException or
                // one of its base types, so a bare Exception also gets the compatibility message.
                if (e.GetType().IsAssignableFrom(typeof(MissingMethodException)))
                {
                    errorMessage = string.Format("Industrial Graphics dependencies are not compatible with other products.");
                }
                else
                    errorMessage = String.Format("Symbol '{0}' could not be opened. {1}", symbolID, e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes the container size to the editor through AppDomain data around the normal
        /// overload. The inner overload catches its own exceptions, so SizeMode is reset to ""
        /// afterwards. ContainerWidth and ContainerHeight keep their last values.
        /// </summary>
        public bool OpenSymbolEditor(int symbolID, string sizeMode, int width, int height, out string errorMessage)
        {
            try
            {
                currentDomain.SetData("SizeMode", sizeMode);
                currentDomain.SetData("ContainerWidth", width);
                currentDomain.SetData("ContainerHeight", height);
                bool retValue = OpenSymbolEditor(symbolID, out errorMessage);
                currentDomain.SetData("SizeMode", "");
                return retValue;
            }
            catch (Exception e)
            {
                if (e.GetType().IsAssignableFrom(typeof(MissingMethodException)))
                {
                    errorMessage = string.Format("Industrial Graphics dependencies are not compatible with other products.");
                }
                else
                    errorMessage = String.Format("Symbol '{0}' could not be opened. {1}", symbolID, e.Message);
                return false;
            }
        }

        /// <summary>
        /// The target folder must exist. The new symbol is added as a "$Symbol" item through the
        /// toolbox wrapper. The return value is the wrapper's Success flag; when it is false,
        /// errorMessage stays empty and symbolID holds whatever AddItem wrote, starting from -1.
        /// </summary>
        public bool CreateSymbol(string symbolName, int folderId, out int symbolID, out string errorMessage)
        {
            errorMessage = "";
            symbolID = -1;
            bool success = false;
            if (!PrepareRepository(out errorMessage))
            {
                return false;
            }

            // This lookup runs outside the try, so an exception from it reaches the caller.
            IGObjectFolder folder = _configurationManager.GObjectDB.GetFolderById(folderId);
            if (folder == null)
            {
                errorMessage = "Folder does not exist";
                return false;
            }

            try
            {
                // Workaround to force IGO to export symbols to file system     
                GraphicToolboxWrapper repositoryWrapper = new GraphicToolboxWrapper(_symbolFolder,
                    "user",
                    _configurationManager, null /* ActionCallback = null */,
                    true, /* bCheckOutCollaboratively = true */
                    true  /* isStandAlone = true */);
                ElleLixResult result = repositoryWrapper.AddItem(folder.FolderId, symbolName, "$Symbol", out symbolID);
                success = result.Success;
                // The database is saved even when AddItem reported failure.
                _configurationManager.GObjectDB.Save();
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }

            return success;

        }

        /// <summary>
        /// Existence is checked through the bool result of GetItemDataFromId before the rename.
        /// Both a false rename result and an exception become errorMessage.
        /// </summary>
        public bool RenameSymbol(string symbolName, int symbolID, out string errorMessage)
        {
            errorMessage = "";
            if (!PrepareRepository(out errorMessage))
            {
                return false;
            }

            // Check if symbolID exists 
            IGObjectItem iGObjectItem;
            bool symbolExists = _configurationManager.GObjectDB.GetItemDataFromId(symbolID, out iGObjectItem);

            if (!symbolExists)
            {
                errorMessage = "Symbol does not exist";
                return false;
            }

            try
            {
                bool success = _configurationManager.GObjectDB.RenameRepositoryItem(symbolID, symbolName);
                if (!success)
                {
                    errorMessage = String.Format("Symbol {0} could not be renamed", symbolID);
                    return false;
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The folder must exist first. The reason returned by the rename call is appended to the
        /// message; for example, id 12 gives "Folder 12 could not be renamed. " followed by that
        /// reason.
        /// </summary>
        public bool RenameFolder(string folderName, int folderID, out string errorMessage)
        {
            errorMessage = "";

            if (!PrepareRepository(out errorMessage))
            {
                return false;
            }

            // Check if folderID exists
            IGObjectFolder iGObjectFolder = _configurationManager.GObjectDB.GetFolderById(folderID);
            if (iGObjectFolder == null)
            {
                errorMessage = "Folder does not exist";
                return false;
            }

            try
            {
                string failureReason;
                bool success = _configurationManager.GObjectDB.RenameRepositoryItemCollection(folderID, folderName, out failureReason);
                if (!success)
                {
                    errorMessage = String.Format("Folder {0} could not be renamed. {1}", folderID, failureReason);
                    return false;
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// There is no existence check; DeleteItem's result decides. The database is saved only
        /// after a successful delete, and exceptions are not caught here.
        /// </summary>
        public bool DeleteSymbol(int symbolId, out string errorMessage)
        {
            errorMessage = "";
            if (!PrepareRepository(out errorMessage))
            {
                return false;
            }

            bool success = _configurationManager.GObjectDB.DeleteItem(symbolId);
            if (!success)
            {
                errorMessage = String.Format("Symbol {0} could not be deleted", symbolId);
                return false;
            }
            _configurationManager.GObjectDB.Save();
            return true;
        }

        /// <summary>
        /// The id is wrapped in a one-element array because DeleteFolders takes a batch. Exceptions
        /// are not caught here.
        /// </summary>
        public bool DeleteFolder(int folderId, out string errorMessage)
        {
            errorMessage = "";
            if (!PrepareRepository(out errorMessage))
            {
                return false;
            }

            int[] folders = { folderId };
            bool success = _configurationManager.GObjectDB.DeleteFolders(folders);
            if (!success)
            {
                errorMessage = String.Format("Folder {0} could not be deleted", folderId);
                return false;
            }

            return true;
        }

        /// <summary>
        /// On every failure, newSymbolId stays -1 and newSymbolName stays empty. The duplicate is
        /// made as a "$Symbol" item, and its id and name come from the handle that DuplicateItem
        /// returns.
        /// </summary>
        public bool DuplicateSymbol(int symbolId, out int newSymbolId, out string newSymbolName, out string errorMessage)
        {
            newSymbolId = -1;
            newSymbolName = string.Empty;
            if (!PrepareRepository(out errorMessage))
            {
                return false;
            }

            try
            {
                GraphicToolboxWrapper repositoryWrapper = new GraphicToolboxWrapper(_symbolFolder,
                    "user",
                    _configurationManager, null /* ActionCallback = null */,
                    true, /* bCheckOutCollaboratively = true */
                    true  /* isStandAlone = true */);
                ItemData itemData;
                ElleLixResult duplicateResult = repositoryWrapper.DuplicateItem(symbolId, "$Symbol", out itemData);
                if (!duplicateResult.Success)
                {
                    errorMessage = String.Format("Duplicate Symbol id: {0} could not be created", symbolId);
                    return false;
                }
                newSymbolId = itemData.RepositoryItemHandle.Id;
                newSymbolName = itemData.RepositoryItemHandle.Name;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The parent folder must exist. The new folder comes back through AddFolder's out
        /// parameter, and its id is returned only after the database has been saved; on failure
        /// newFolderID stays -1.
        /// </summary>
        public bool CreateFolder(string folderName, int parentFolderId, out int newFolderID, out string errorMessage)
        {
            errorMessage = "";
            newFolderID = -1;

            if (!PrepareRepository(out errorMessage))
            {
                return false;
            }

            IGObjectFolder folder = _configurationManager.GObjectDB.GetFolderById(parentFolderId);
            if (folder == null)
            {
                errorMessage = "Folder does not exist";
                return false;
            }

            try
            {
                IGObjectFolder newFolder = null;
                _configurationManager.GObjectDB.AddFolder(folder, folderName, out newFolder);
                newFolderID = newFolder.FolderId;
                _configurationManager.GObjectDB.Save();
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Current exporter instance
        /// </summary>
        private ImportExportPackages currentExporterInstance = null;

        /// <summary>
        /// Cancels the import or export operation
        /// </summary>
        /// <param name="import">if cancel the import process</param>
        public void CancelImportExport(bool import)
        {
            // Only exports can be cancelled, through the exporter that ExportLibrary last stored.
            // A true argument returns without doing anything.
            if (import) return;
            if (this.currentExporterInstance != null)
            {
                currentExporterInstance.CancelExportOperation();
            }
        }

        /// <summary>
        /// Imports a package into the repository after checking it against the application's
        /// screens. It collects the lowercase names of the .sca files under applicationPath\Screen,
        /// extracts File1.cab from the package into a temporary folder, and compares every manifest
        /// instance tag_name with those names. A collision blocks the import only when overwrite is
        /// true, and then the message is collisionMessage followed by the colliding names. After an
        /// overwriting import, the screens that embed the imported symbols are recommitted.
        /// </summary>
        public bool ImportLibrary(string packageFilePath, out string errorMessage, IntPtr callback, bool overwrite, string applicationPath, string collisionMessage)
        {
            errorMessage = "";
            if (!PrepareRepository(out errorMessage))
            {
                return false;
            }
            // callback must be a native function pointer with the ProgressCallback signature.
            // Marshal.GetDelegateForFunctionPointer throws ArgumentNullException for IntPtr.Zero,
            // and this method does not catch it.
            ProgressCallback progressCallback = (ProgressCallback)(Marshal.GetDelegateForFunctionPointer(callback, typeof(ProgressCallback)));
            ProgressLogger logger = new ProgressLogger(progressCallback);
            EPACKAGEOPERATIONSTATUS retStatus;
            string retMessage;
            // The original path is kept because applicationPath is rewritten to the Screen folder
            // below, while UpdateScreensWithEmebeddedSymbols appends Screen itself.
            string oldApplicationPath = applicationPath;

            IImportExport2 importExport2 = _configurationManager.GetIImportExportEx(false, false, out retStatus, out retMessage) as IImportExport2;

            importExport2.OpenPackageFile(packageFilePath, out retStatus, out retMessage);
            if (retStatus != EPACKAGEOPERATIONSTATUS.epstSuccess)
            {
                errorMessage = String.Format("Error: package {0} could not be opened.\r\n Error code: {1}. Error Message:{2}", packageFilePath, retStatus, retMessage);
                return false;
            }

            bool hasCollisions = false;
            StringBuilder collisionTemplates = new StringBuilder();
            // The temporary folder is disposed when the using block ends, including the early
            // returns inside it.
            using (TempFolderUtility tempDirectory = new TempFolderUtility(true))
            {
                // For example, C:\App\ and C:\App both become C:\App\Screen.
                if (applicationPath.EndsWith("\\"))
                {
                    applicationPath = applicationPath.Substring(0, applicationPath.Length - 1);
                }
                applicationPath = applicationPath + "\\" + "Screen";

                // Get all symbols available in the Screens folder
                HashSet<string> symbolsUsed = new HashSet<string>();
                // Each file name is lowercased and its extension and directory are stripped. For
                // example, C:\App\Screen\Main.sca becomes main.
                foreach (string file in Directory.GetFiles(applicationPath, "*.sca"))
                {
                    string symName = file.ToLower();
                    if (symName.EndsWith(".sca"))
                    {
                        symName = symName.Substring(0, symName.Length - 4);
                    }
                    int slashPos = symName.LastIndexOfAny(new[] { '\\', Path.DirectorySeparatorChar });
                    if (slashPos >= 0)
                    {
                        symName = symName.Substring(slashPos + 1);
                    }
                    symbolsUsed.Add(symName);
                }

                // Extract package to a temporary folder
                string destDirectory = tempDirectory.ToString();
                string cabFile = null;
                {
                    // An extraction result that is null or empty means the package could not be
                    // read as a cabinet.
                    cabFile = CabFileUtilityWrapper.CabfilextractionPath(packageFilePath, "File1.cab", destDirectory, false);
                    if (cabFile == null || cabFile.Length == 0)
                    {
                        errorMessage = "Failed to open library " + packageFilePath;
                        return false;
                    }
                }
                if (cabFile != null)
                {
                    // Extract Manifest.xml from the libraru
                    bool success = CabFileUtilityWrapper.ExtractAlFilesFromCab(cabFile, destDirectory);
                    if (!success)
                    {
                        errorMessage = "Failed to extract 'File1.cab' from library " + packageFilePath;
                        return false;
                    }
                    string manifestFile = Path.Combine(destDirectory, "Manifest.xml");
                    XmlDocument manifestDoc = new XmlDocument();
                    // With XmlResolver set to null, external DTDs and entities in the manifest are
                    // not fetched during Load.
                    manifestDoc.XmlResolver = null;
                    try
                    {
                        manifestDoc.Load(manifestFile);
                    }
                    catch
                    {
                        errorMessage = "Failed to load 'manifest.xml' document from library " + packageFilePath;
                        return false;
                    }
                    // Only the first derived_instances element is read. Its child elements named
                    // instance are matched by tag_name, compared in lowercase with the screen
                    // names.
                    XmlNodeList deriveds = manifestDoc.GetElementsByTagName("derived_instances");
                    if (deriveds.Count > 0)
                    {
                        XmlNode derivedInstances = deriveds[0];
                        int derivedCount = derivedInstances.ChildNodes.Count;
                        for (int n = 0; n < derivedCount; n++)
                        {
                            XmlNode node = derivedInstances.ChildNodes[n];
                            if (node.Name.Equals("instance"))
                            {
                                string name = node.Attributes.GetNamedItem("tag_name").Value;
                                if (symbolsUsed.Contains(name.ToLower()))
                                {
                                    // Each colliding name goes on its own line. For example,
                                    // instances Main and Alarm that both match screens add
                                    // "Main\nAlarm\n" after collisionMessage.
                                    collisionTemplates.Append(name);
                                    collisionTemplates.Append("\n");
                                    hasCollisions = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        errorMessage = "Incorrect manifest file, could not find 'derived_instances' node";
                        return false;
                    }
                }
                // When overwrite is false, collisions are found but ignored, and the import goes
                // ahead.
                if (overwrite)
                {
                    if (hasCollisions)
                    {
                        errorMessage = collisionMessage + "\n" + collisionTemplates.ToString();
                        return false;
                    }
                }
            }
            // Name conflicts are left unresolved. Version conflicts overwrite only when overwrite
            // is true. The status of this call is not checked, so the method returns true once it
            // returns.
            importExport2.ImportPackagesToGalaxy(E_RESOLVE_NAME_CONFLICT_ACTION.rai_NONE, overwrite ? E_RESOLVE_VERSION_CONFLICT_ACTION.rai_OVERWRITE : E_RESOLVE_VERSION_CONFLICT_ACTION.rai_NONE, string.Empty, logger);
            if (overwrite)
            {
                // Prepares the repository again, so the symbols recently imported are taken into consideration. Otherwise might be left unchanged
                UpdateScreensWithEmebeddedSymbols(packageFilePath, oldApplicationPath, true);
            }
            return true;
        }

        /// <summary>
        /// Updates the images of the screens that use the given symbol
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="applicationPath"></param>
        public void UpdateScreenPreviews(string symbol, string applicationPath)
        {
            // If a screen file with the symbol's name exists, the name refers to a screen, and
            // only that item is recommitted. For example, symbol Pump with C:\App checks
            // C:\App\Screen\Pump.sca. Otherwise every screen that lists the symbol is recommitted;
            // the name is lowercased to match the map keys.
            string symFile = applicationPath + @"\Screen\" + symbol + ".sca";
            if (File.Exists(symFile))
            {
                UpdateSymbolImages(symbol);
                return;
            }
            // Scan every view to look for the symbol name.
            // Do not generate thumbnails for the original view, because it should have it already and it would have been packaged together.

            UpdateScreensWithEmebeddedSymbols(symbol.ToLower(), applicationPath, false);
        }

        /// <summary>
        /// Works in two modes. With package true the first argument is a package file, and every
        /// screen that uses any instance in its manifest is recommitted. With package false it is
        /// one lowercase symbol name, and only the screens that use it are recommitted.
        /// </summary>
        private void UpdateScreensWithEmebeddedSymbols(string packagFilePathOrSymbolName, string applicationPath, bool package)
        {
            // Every exception in this method, including those from UpdateSymbolImages and from
            // loading the manifest, is swallowed by the catch at the end.
            try
            {
                using (TempFolderUtility tempDirectory = new TempFolderUtility(true))
                {
                    if (applicationPath.EndsWith("\\"))
                    {
                        applicationPath = applicationPath.Substring(0, applicationPath.Length - 1);
                    }
                    // The .verl dependency files are read from this folder, next to Screen under
                    // the application path.
                    string parentFolder = applicationPath + @"\IndustrialGraphics\";
                    applicationPath = applicationPath + "\\" + "Screen";

                    // Create a map between symbol/template names and .sca files that use them
                    Dictionary<string, List<string>> symbolsUsed = new Dictionary<string, List<string>>();
                    foreach (string file in Directory.GetFiles(applicationPath, "*.sca"))
                    {
                        string symName = file.ToLower();
                        if (symName.EndsWith(".sca"))
                        {
                            symName = symName.Substring(0, symName.Length - 4);
                            int slashPos = symName.LastIndexOfAny(new[] { '\\', Path.DirectorySeparatorChar });
                            if (slashPos >= 0)
                            {
                                symName = symName.Substring(slashPos + 1);
                            }
                            // For example, screen main reads main.verl, and its line "Symbol:Pump"
                            // becomes key pump mapped to main. Substring(7) removes the
                            // seven-character Symbol: prefix.
                            string verlFile = parentFolder + symName + ".verl";
                            if (File.Exists(verlFile))
                            {
                                foreach (string line in File.ReadAllLines(verlFile))
                                {
                                    string name = line;
                                    if (name.StartsWith("Symbol:"))
                                    {
                                        name = name.Substring(7).ToLower();
                                        List<string> screens;
                                        if (!symbolsUsed.TryGetValue(name, out screens))
                                        {
                                            screens = new List<string>();
                                            symbolsUsed[name] = screens;
                                        }
                                        // A symbol listed more than once in one .verl file still
                                        // maps to that screen only once.
                                        if (!screens.Contains(symName))
                                        {
                                            screens.Add(symName);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Without any screen that references a symbol there is nothing to recommit, so
                    // the package is not even opened.
                    if (symbolsUsed.Count > 0)
                    {
                        // Extract package to a temporary folder
                        string destDirectory = tempDirectory.ToString();
                        // Package, symbols are inside their files
                        if (package)
                        {
                            // The manifest is read as in ImportLibrary, but each failure here
                            // returns silently. A screen that uses several imported instances is
                            // recommitted once for each of them.
                            string cabFile = null;
                            {
                                cabFile = CabFileUtilityWrapper.CabfilextractionPath(packagFilePathOrSymbolName, "File1.cab", destDirectory, false);
                                if (cabFile == null)
                                {
                                    return;
                                }
                            }
                            if (cabFile != null)
                            {
                                // Extract Manifest.xml from the libraru
                                bool success = CabFileUtilityWrapper.ExtractAlFilesFromCab(cabFile, destDirectory);
                                if (!success)
                                {
                                    return;
                                }
                                string manifestFile = Path.Combine(destDirectory, "Manifest.xml");
                                XmlDocument manifestDoc = new XmlDocument();
                                manifestDoc.XmlResolver = null;
                                manifestDoc.Load(manifestFile);
                                XmlNodeList deriveds = manifestDoc.GetElementsByTagName("derived_instances");
                                if (deriveds.Count > 0)
                                {
                                    XmlNode derivedInstances = deriveds[0];
                                    int derivedCount = derivedInstances.ChildNodes.Count;
                                    for (int n = 0; n < derivedCount; n++)
                                    {
                                        XmlNode node = derivedInstances.ChildNodes[n];
                                        if (node.Name.Equals("instance"))
                                        {
                                            string name = node.Attributes.GetNamedItem("tag_name").Value;
                                            List<string> screens;
                                            if (symbolsUsed.TryGetValue(name.ToLower(), out screens))
                                            {
                                                for (int o = 0; o < screens.Count; o++)
                                                {
                                                    UpdateSymbolImages(screens[o]);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Just one symbol
                        else
                        {
                            List<string> screens;
                            // The lookup is exact, so the caller must pass the symbol name already
                            // lowercased.
                            if (symbolsUsed.TryGetValue(packagFilePathOrSymbolName, out screens))
                            {
                                for (int n = 0; n < screens.Count; n++)
                                {
                                    UpdateSymbolImages(screens[n]);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Ignore, it would be better for the instances to be broken as they will be updated by IDE later.
            }
        }

        /// <summary>
        /// Commits the symbol. Will cause a save and prepare the symbol's images
        /// </summary>
        /// <param name="symbolName"></param>
        /// <returns></returns>
        public bool UpdateSymbolImages(string symbolName)
        {
            // The name is resolved through FindSymbolByName. An id of -1 means either the
            // repository is not prepared or the name was not found, and both return false. If the
            // id is valid, the repository is open, so _configurationManager is non-null below. The
            // item is opened in edit mode, validated and committed. If the object returned is not
            // a ConfigurationEditorSite, nothing is done and the method still returns true.
            int symbolID = -1;
            string errorMessage = "";
            if (!FindSymbolByName(symbolName, out symbolID, out errorMessage))
            {
                return false;
            }
            if (symbolID == -1)
            {
                return false;
            }
            object configurationObject = null;
            ERRORCODE errorCode = ERRORCODE.ERRORCODE_SUCCESS;
            _configurationManager.GetObject(symbolID, ECODEMODULES.degcmEditor, out configurationObject, out errorCode, out errorMessage, EPACKAGEPROP.paEdit);
            ConfigurationEditorSite editor = configurationObject as ConfigurationEditorSite;
            if (editor != null)
            {
                editor.Validate();
                EPACKAGEOPERATIONSTATUS packageStatus = editor.Commit(out errorMessage);
                if (packageStatus != EPACKAGEOPERATIONSTATUS.epstSuccess)
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Marshals the progress callback as ImportLibrary does and exports the ids in symbols into
        /// the package file. The exporter is stored so CancelImportExport can stop it. The cast to
        /// the concrete ImportExportPackages type throws InvalidCastException if the manager
        /// returns another implementation.
        /// </summary>
        public bool ExportLibrary(string packageFilePath, out string errorMessage, IntPtr callback, int[] symbols)
        {
            errorMessage = "";
            if (!PrepareRepository(out errorMessage))
            {
                return false;
            }
            ProgressCallback progressCallback = (ProgressCallback)(Marshal.GetDelegateForFunctionPointer(callback, typeof(ProgressCallback)));
            ProgressExportLogger logger = new ProgressExportLogger(progressCallback);
            EPACKAGEOPERATIONSTATUS retStatus;
            string retMessage;

            IImportExport2 importExport2 = _configurationManager.GetIImportExportEx(false, false, out retStatus, out retMessage) as IImportExport2;
            this.currentExporterInstance = (ImportExportPackages)importExport2;
            ((ImportExportPackages)importExport2).ExportPackagesEx3(symbols.Length, symbols, logger, packageFilePath, false, false);

            return true;
        }

        /// <summary>
        /// Returns true with symbolID -1 when the folder has no repository marker, so callers must
        /// check the id, not only the result. A name that is not found also gives true with -1.
        /// Otherwise the repository is opened if needed before the lookup.
        /// </summary>
        public bool FindSymbolByName(string symbolName, out int symbolID, out string errorMessage)
        {
            errorMessage = "";
            symbolID = -1;
            // Do not prepare repository, as symbols are refreshed from time to time and don't need this dependency (because GetItemDataFromName does this without so much hassle)
            if (!IsRepositoryPrepared())
            {
                return true;
            }
            if (!PrepareRepository(out errorMessage))
            {
                return false;
            }

            try
            {
                IGObjectItem foundObjectItem = null;
                _configurationManager.GObjectDB.GetItemDataFromName(symbolName, out foundObjectItem);
                if (foundObjectItem != null)
                {
                    symbolID = foundObjectItem.Id;
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Follows the same rules as FindSymbolByName. Without a repository marker, or for an
        /// unknown id, it returns true with an empty name.
        /// </summary>
        public bool GetSymbolName(int symbolID, out string symbolName, out string errorMessage)
        {
            errorMessage = "";
            symbolName = "";
            // Do not prepare repository, as symbol's name are refreshed from time to time and don't need this dependency (because GetItemDataFromName does this without so much hassle)
            if (!IsRepositoryPrepared())
            {
                return true;
            }
            if (!PrepareRepository(out errorMessage))
            {
                return false;
            }

            try
            {
                IGObjectItem foundObjectItem = null;
                _configurationManager.GObjectDB.GetItemDataFromId(symbolID, out foundObjectItem);
                if (foundObjectItem != null)
                {
                    symbolName = foundObjectItem.Name;
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Expects the repository to be open already. _configurationManager is used without
        /// PrepareRepository, and no exception is caught here. It returns false when the object is
        /// not an editor site or when the commit fails.
        /// </summary>
        public bool SetSymbolSize(int symbolID, string sizeMode, int width, int height, out string errorMessage)
        {
            object configurationObject = null;
            ERRORCODE errorCode = ERRORCODE.ERRORCODE_SUCCESS;
            _configurationManager.GetObject(symbolID, ECODEMODULES.degcmEditor, out configurationObject, out errorCode, out errorMessage, EPACKAGEPROP.paEdit);
            ConfigurationEditorSite editor = configurationObject as ConfigurationEditorSite;
            if (editor != null)
            {
                editor.SetSymbolSize(sizeMode, width, height);
                EPACKAGEOPERATIONSTATUS packageStatus = editor.Commit(out errorMessage);
                if (packageStatus != EPACKAGEOPERATIONSTATUS.epstSuccess)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts the outputs at "" and -1, which is what callers see on failure. The size is read
        /// through the same edit-mode editor object as SetSymbolSize, but nothing is committed.
        /// </summary>
        public bool GetSymbolSize(int symbolID, out string sizeMode, out int width, out int height, out string errorMessage)
        {
            sizeMode = "";
            width = -1;
            height = -1;

            object configurationObject = null;
            ERRORCODE errorCode = ERRORCODE.ERRORCODE_SUCCESS;
            _configurationManager.GetObject(symbolID, ECODEMODULES.degcmEditor, out configurationObject, out errorCode, out errorMessage, EPACKAGEPROP.paEdit);
            ConfigurationEditorSite editor = configurationObject as ConfigurationEditorSite;
            if (editor != null)
            {
                if (!editor.GetSymbolSize(out sizeMode, out width, out height))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// PrepareRepository passes the new manager as the galaxy configuration. The listener's
        /// change notification is wired to SymbolNotificationChanged, and proxyMonitor is replaced
        /// by the monitor found here. proxyChanged is not referenced in this method.
        /// </summary>
        public void StartGalaxyRepositoryProxyListener(IGalaxyConfiguration galaxyConfiguration, Action proxyChanged = null)
        {
            if (galaxyConfiguration != null)
            {
                proxyMonitor = galaxyConfiguration.GetProxyMonitor() as IProxyMonitor;
                if (proxyMonitor != null)
                {
                    ProxyListener proxyListener = new ProxyListener();
                    proxyListener.ProxyChangedNotification += new ProxyListener.ProxyChangedInGalaxy(SymbolNotificationChanged);
                    proxyMonitor.AddProxyListener(proxyListener, 1);
                }
            }
        }

        /// <summary>
        /// A zero timestamp is ignored. The first non-zero timestamp seeds previousTimestamp, so
        /// the first query asks for proxies after that same value. After each query, the latest
        /// timestamp returned becomes the next starting point; for example, seeding with 500
        /// queries after 500 and may store 520. Each proxy in the Core or System namespace that is
        /// not a template, not a layout and not checked out raises SymbolChanged with its size.
        /// </summary>
        public void SymbolNotificationChanged(long newTimestamp)
        {
            if (newTimestamp == 0)
            {
                return;
            }
            if (previousTimestamp == 0)
            {
                previousTimestamp = newTimestamp;
            }

            if (proxyMonitor != null)
            {
                List<ITVASymbol> symbols = new List<ITVASymbol>();
                Object[] proxies;
                long latestTimestamp;
                int[] ids;
                proxyMonitor.GetProxiesAfterTimestamp2(previousTimestamp, out proxies, out ids, out latestTimestamp);
                previousTimestamp = latestTimestamp;

                // Grabs every symbol deployed in the galaxy, that isn't a layout nor a template
                if (proxies != null && proxies.Length > 0)
                {
                    // Each returned object is cast to IGObjectInfo by the foreach, so an element
                    // of another type throws InvalidCastException. Null elements are skipped.
                    foreach (IGObjectInfo info in proxies)
                    {
                        if (info != null)
                        {
                            if (info.Namespace == Namespace.Core || info.Namespace == Namespace.System)
                            {
                                if (!info.IsTemplate && info.CategoryId != LAYOUT_CATEGORY_ID && !info.IsCheckedOut)
                                {
                                    symbols.Add(new ITVASymbol { SymbolId = info.Id, SymbolName = info.TagName });
                                }
                            }
                        }
                    }
                }

                if (symbols != null && symbols.Count > 0)
                {
                    foreach (ITVASymbol symbol in symbols)
                    {
                        // Fires an event with the changes
                        string sizeMode;
                        int width, height;
                        string errorMessage;
                        // The result is ignored. On failure the event still fires with mode "" and
                        // width and height -1.
                        this.GetSymbolSize(symbol.SymbolId, out sizeMode, out width, out height, out errorMessage);
                        if (SymbolChanged != null)
                        {
                            SymbolChanged(this, new SymbolChangedArgs(symbol.SymbolName, sizeMode, width, height));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Equality requires the same id and a name that matches under current-culture,
        /// case-insensitive comparison. CompareTo only tells equal (0) from not equal (-1).
        /// </summary>
        public struct ITVASymbol : IEquatable<ITVASymbol>, IComparable<ITVASymbol>
        {
            public int SymbolId;
            public string SymbolName;

            public bool Equals(ITVASymbol other)
            {
                if (SymbolId == other.SymbolId && string.Equals(SymbolName, other.SymbolName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
                return false;
            }

            public int CompareTo(ITVASymbol other)
            {
                if (Equals(other))
                {
                    return 0;
                }
                return -1;
            }
        }

        // Event Handling for the Symbol Change
        public delegate void SymbolChangedHandler(object sender, SymbolChangedArgs e);
        /// <summary>
        /// Raised from SymbolNotificationChanged once for each qualifying symbol in a notification.
        /// The arguments carry the symbol's name, size mode, width and height.
        /// </summary>
        public event SymbolChangedHandler SymbolChanged;
    }
}
