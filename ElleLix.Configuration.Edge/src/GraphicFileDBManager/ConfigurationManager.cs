namespace ElleLix.Visualization.GraphicFileDBManager.GraphicConfiguration
{
    using System;
    using System.IO;
    using ElleLix.Configuration;
    using ElleLix.Core;
    using ElleLix.Visualization.GraphicConfiguration;
    using ElleLix.Visualization.GraphicFileDBManager.ImportExport;
    using ElleLix.Visualization.GraphicFileDBProvider;
    using ElleLix.Visualization.GraphicFileDBProvider.Interfaces;

    /// <summary>
    /// The configuration of a graphic repository folder: its object database, its symbols as the
    /// configuration knows objects, a symbol opened for editing, and package import and export.
    /// </summary>
    public class ConfigurationManager : IGalaxyConfiguration, IDisposable
    {
        /// <summary>
        /// Opens the repository of the folder (a new one, whose root folder has the galaxy's name,
        /// where the folder has none). The three numbers are kept for the caller's form; this
        /// repository does not read them.
        /// </summary>
        private readonly string m_repositoryFolder;
        private readonly string m_galaxyName;

        public ConfigurationManager(string galaxyName, string repositoryFolder, int option1, int option2, int option3)
        {
            m_repositoryFolder = repositoryFolder;
            m_galaxyName = galaxyName;
            GObjectDB = GObjectDB.Open(repositoryFolder, galaxyName);
        }

        /// <summary>
        /// The object database; null when the folder's database cannot be read, or after logout.
        /// </summary>
        public GObjectDB GObjectDB { get; private set; }

        public IGObjectInfo GetGObjectInfoFromID(ref int objectId)
        {
            IGObjectItem item;
            return GObjectDB.GetItemDataFromId(objectId, out item) ? item as IGObjectInfo : null;
        }

        /// <summary>
        /// The package import and export of the repository (an ImportExportPackages).
        /// </summary>
        public object GetIImportExportEx(bool option1, bool option2, out EPACKAGEOPERATIONSTATUS status, out string message)
        {
            status = EPACKAGEOPERATIONSTATUS.epstSuccess;
            message = string.Empty;
            return new ImportExportPackages(GObjectDB);
        }

        /// <summary>
        /// Opens a symbol for editing: a ConfigurationEditorSite.
        /// </summary>
        public void GetObject(int objectId, ECODEMODULES module, out object configurationObject, out ERRORCODE errorCode, out string errorMessage, EPACKAGEPROP packageProperty)
        {
            IGObjectItem item;
            if (!GObjectDB.GetItemDataFromId(objectId, out item))
            {
                configurationObject = null;
                errorCode = ERRORCODE.NotFound;
                errorMessage = string.Format("Object {0} was not found.", objectId);
                return;
            }
            configurationObject = new ConfigurationEditorSite(GObjectDB, objectId);
            errorCode = ERRORCODE.ERRORCODE_SUCCESS;
            errorMessage = string.Empty;
        }

        /// <summary>
        /// This repository publishes no changes of its symbols, so it has no proxy monitor.
        /// </summary>
        public object GetProxyMonitor()
        {
            return null;
        }

        /// <summary>
        /// The galaxy as an object: its name.
        /// </summary>
        public object GetGalaxyProxy()
        {
            return new GalaxyInfo { TagName = m_galaxyName };
        }

        public IGObjectInfo GetGObjectInfoFromName(string tagName, Namespace nameSpace)
        {
            IGObjectItem item;
            return GObjectDB.GetItemDataFromName(tagName, out item) ? item as IGObjectInfo : null;
        }

        private class GalaxyInfo : IGObjectInfo
        {
            public int Id { get; set; }

            public string TagName { get; set; }

            public string HierarchicalName { get { return TagName; } }

            public string ContainedName { get { return TagName; } }

            public int DerivedFromObjectID { get; set; }

            public Namespace Namespace { get; set; }

            public bool IsTemplate { get; set; }

            public int CategoryId { get; set; }

            public bool IsCheckedOut { get; set; }
        }

        /// <summary>
        /// Galaxy data is kept in the repository folder, in a file named after it.
        /// </summary>
        public void SetGalaxyData(string name, byte[] data)
        {
            File.WriteAllBytes(GalaxyDataFile(name), data);
        }

        public byte[] GetGalaxyData(string name)
        {
            string file = GalaxyDataFile(name);
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        private string GalaxyDataFile(string name)
        {
            return Path.Combine(m_repositoryFolder, name + ".galaxydata");
        }

        /// <summary>
        /// Writes the database out and closes it.
        /// </summary>
        public void GalaxyLogout()
        {
            if (GObjectDB != null)
            {
                GObjectDB.Save();
            }
            GObjectDB = null;
        }

        /// <summary>
        /// The repository holds no open files between calls, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
