namespace ElleLix.Visualization.GraphicFileDBProvider
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using ElleLix.Visualization.GraphicFileDBProvider.Interfaces;
    using ElleLix.Visualization.GraphicFileDBProvider.Resources;

    /// <summary>
    /// The object database of a graphic repository folder: its folders (the root has ID 0) and its
    /// symbols, listed in GraphicRepository.meta, with each symbol's definition in
    /// &lt;Name&gt;.aaDisp and its preview in &lt;Name&gt;.prev beside it. Every change is written
    /// to the list at once. Symbol names are unique in the repository, folder names among their
    /// siblings, both without regard to case.
    /// </summary>
    public class GObjectDB
    {
        public const string MetaFileName = "GraphicRepository.meta";

        internal readonly List<GObjectItem> m_items = new List<GObjectItem>();
        private readonly List<GObjectFolder> m_folders = new List<GObjectFolder>();
        private readonly string m_folder;
        private int m_nextId = 1;

        private GObjectDB(string folder)
        {
            m_folder = folder;
            SymbolDB = new SymbolDB(this);
        }

        public SymbolDB SymbolDB { get; private set; }

        /// <summary>
        /// Opens the database of a folder. A folder without GraphicRepository.meta gets a new
        /// database whose root folder has the given name. Null when the list cannot be read.
        /// </summary>
        public static GObjectDB Open(string folder, string rootFolderName)
        {
            GObjectDB db = new GObjectDB(folder);
            string metaFile = Path.Combine(folder, MetaFileName);
            if (!File.Exists(metaFile))
            {
                db.m_folders.Add(new GObjectFolder { FolderId = 0, FolderName = rootFolderName, ParentId = -1 });
                db.Save();
                return db;
            }
            try
            {
                XElement root;
                using (XmlReader reader = XmlReader.Create(metaFile, new XmlReaderSettings { XmlResolver = null }))
                {
                    root = XElement.Load(reader);
                }
                db.m_nextId = (int)root.Attribute("NextId");
                foreach (XElement folderElement in root.Elements("Folder"))
                {
                    db.m_folders.Add(new GObjectFolder { FolderId = (int)folderElement.Attribute("Id"), FolderName = (string)folderElement.Attribute("Name"), ParentId = (int)folderElement.Attribute("ParentId") });
                }
                foreach (XElement symbolElement in root.Elements("Symbol"))
                {
                    db.m_items.Add(new GObjectItem { Id = (int)symbolElement.Attribute("Id"), Name = (string)symbolElement.Attribute("Name"), FolderId = (int)symbolElement.Attribute("FolderId") });
                }
            }
            catch (Exception exception) when (exception is XmlException || exception is FormatException || exception is ArgumentNullException)
            {
                return null;
            }
            return db.m_folders.Any(f => f.FolderId == 0) ? db : null;
        }

        public IGObjectFolder GetRootFolder()
        {
            return GetFolderById(0);
        }

        public int[] GetAllFolderIds()
        {
            return m_folders.Select(f => f.FolderId).ToArray();
        }

        /// <summary>
        /// The folder of the ID, or null.
        /// </summary>
        public IGObjectFolder GetFolderById(int folderId)
        {
            return m_folders.Find(f => f.FolderId == folderId);
        }

        public bool GetItemDataFromId(int id, out IGObjectItem item)
        {
            item = m_items.Find(i => i.Id == id);
            return item != null;
        }

        public bool GetItemDataFromName(string name, out IGObjectItem item)
        {
            item = FindItem(name);
            return item != null;
        }

        /// <summary>
        /// Adds a symbol to a folder and writes its definition. False, with the reason, for an
        /// unknown folder or a name that is not valid or taken.
        /// </summary>
        public bool AddItem(int folderId, string name, byte[] definition, out IGObjectItem item, out string failureReason)
        {
            item = null;
            failureReason = GetFolderById(folderId) == null ? Resource.ObjCreate : CheckName(name) ?? (FindItem(name) != null ? Resource.DuplicateNameErrorMessage : null);
            if (failureReason != null)
            {
                return false;
            }
            GObjectItem newItem = new GObjectItem { Id = m_nextId++, Name = name, FolderId = folderId };
            m_items.Add(newItem);
            File.WriteAllBytes(DefinitionFile(name), definition);
            Save();
            item = newItem;
            return true;
        }

        /// <summary>
        /// The stored definition of a symbol, or null when it has none.
        /// </summary>
        public byte[] GetItemDefinition(int id)
        {
            IGObjectItem item;
            return GetItemDataFromId(id, out item) && File.Exists(DefinitionFile(item.Name)) ? File.ReadAllBytes(DefinitionFile(item.Name)) : null;
        }

        public void SetItemDefinition(int id, byte[] definition)
        {
            IGObjectItem item;
            if (GetItemDataFromId(id, out item))
            {
                File.WriteAllBytes(DefinitionFile(item.Name), definition);
            }
        }

        /// <summary>
        /// Renames a symbol and its files. False for an unknown symbol or a name that is not valid
        /// or taken by another symbol.
        /// </summary>
        public bool RenameRepositoryItem(int id, string newName)
        {
            GObjectItem item = m_items.Find(i => i.Id == id);
            IGObjectItem other = FindItem(newName);
            if (item == null || CheckName(newName) != null || (other != null && other != item))
            {
                return false;
            }
            foreach (string extension in new[] { ".aaDisp", ".prev" })
            {
                string oldFile = Path.Combine(m_folder, item.Name + extension);
                string newFile = Path.Combine(m_folder, newName + extension);
                if (File.Exists(oldFile) && !string.Equals(oldFile, newFile, StringComparison.Ordinal))
                {
                    File.Move(oldFile, newFile);
                }
            }
            item.Name = newName;
            Save();
            return true;
        }

        public bool RenameRepositoryItemCollection(int folderId, string newName, out string failureReason)
        {
            GObjectFolder folder = m_folders.Find(f => f.FolderId == folderId);
            failureReason = folder == null ? Resource.IDS_RENAME_FOLDER_FAILED : CheckName(newName) ?? (FindFolder(folder.ParentId, newName, folder) != null ? Resource.DuplicateNameErrorMessage : null);
            if (failureReason != null)
            {
                return false;
            }
            folder.FolderName = newName;
            Save();
            return true;
        }

        /// <summary>
        /// Removes a symbol and its files. False for an unknown symbol.
        /// </summary>
        public bool DeleteItem(int id)
        {
            GObjectItem item = m_items.Find(i => i.Id == id);
            if (item == null)
            {
                return false;
            }
            m_items.Remove(item);
            File.Delete(DefinitionFile(item.Name));
            File.Delete(Path.Combine(m_folder, item.Name + ".prev"));
            Save();
            return true;
        }

        /// <summary>
        /// Removes the folders, or none of them: false when one is unknown, is the root, or still
        /// holds folders or symbols that are not removed with it.
        /// </summary>
        public bool DeleteFolders(int[] folderIds)
        {
            foreach (int folderId in folderIds)
            {
                if (folderId == 0 || GetFolderById(folderId) == null)
                {
                    return false;
                }
                if (m_items.Any(i => i.FolderId == folderId) || m_folders.Any(f => f.ParentId == folderId && !folderIds.Contains(f.FolderId)))
                {
                    ElleLix.Diagnostics.Logger.LogWarning(Resource.IDS_FAILEDTO_DELETE_FOLDER_HAS_OBJECTS);
                    return false;
                }
            }
            m_folders.RemoveAll(f => folderIds.Contains(f.FolderId));
            Save();
            return true;
        }

        /// <summary>
        /// Adds a folder under another. Throws for a name that is not valid or taken among its
        /// siblings.
        /// </summary>
        public void AddFolder(IGObjectFolder parent, string name, out IGObjectFolder newFolder)
        {
            string failureReason = CheckName(name) ?? (FindFolder(parent.FolderId, name, null) != null ? Resource.DuplicateNameErrorMessage : null);
            if (failureReason != null)
            {
                throw new InvalidOperationException(failureReason);
            }
            GObjectFolder folder = new GObjectFolder { FolderId = m_nextId++, FolderName = name, ParentId = parent.FolderId };
            m_folders.Add(folder);
            Save();
            newFolder = folder;
        }

        /// <summary>
        /// Writes the folders and symbols to GraphicRepository.meta.
        /// </summary>
        public void Save()
        {
            XElement root = new XElement("GraphicRepository", new XAttribute("NextId", m_nextId.ToString(CultureInfo.InvariantCulture)));
            foreach (GObjectFolder folder in m_folders)
            {
                root.Add(new XElement("Folder", new XAttribute("Id", folder.FolderId), new XAttribute("Name", folder.FolderName), new XAttribute("ParentId", folder.ParentId)));
            }
            foreach (GObjectItem item in m_items)
            {
                root.Add(new XElement("Symbol", new XAttribute("Id", item.Id), new XAttribute("Name", item.Name), new XAttribute("FolderId", item.FolderId)));
            }
            root.Save(Path.Combine(m_folder, MetaFileName));
        }

        private string DefinitionFile(string name)
        {
            return Path.Combine(m_folder, name + ".aaDisp");
        }

        private GObjectItem FindItem(string name)
        {
            return m_items.Find(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        private GObjectFolder FindFolder(int parentId, string name, GObjectFolder except)
        {
            return m_folders.Find(f => f != except && f.ParentId == parentId && string.Equals(f.FolderName, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Why a name cannot be used (it names files too), or null.
        /// </summary>
        private static string CheckName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return Resource.InvalidName;
            }
            return name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.IndexOfAny(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) >= 0 ? Resource.InvalidChar : null;
        }
    }
}
