/*
 * Moves symbols between the object database and package files. Import takes two calls:
 * OpenPackageFile checks the package and remembers its path, then ImportPackagesToGalaxy unpacks
 * it into a temporary folder and adds or replaces symbols by the manifest's tag names.
 * ExportPackagesEx3 writes the definitions and the manifest into one temporary folder and packs
 * them as File1.cab into a second folder, which then becomes the package. CancelExportOperation
 * sets a flag that the export loop checks after each symbol.
 */
namespace ElleLix.Visualization.GraphicFileDBManager.ImportExport
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using ElleLix.Configuration;
    using ElleLix.Configuration.Internal;
    using ElleLix.Visualization.GraphicFileDBManager.Common;
    using ElleLix.Visualization.GraphicFileDBProvider;
    using ElleLix.Visualization.GraphicFileDBProvider.Interfaces;

    /// <summary>
    /// Library packages of a repository. A package holds File1.cab, which holds Manifest.xml
    /// (derived_instances: one instance a symbol, by tag_name) and each symbol's &lt;name&gt;.aaDisp.
    /// </summary>
    public class ImportExportPackages : IImportExport2
    {
        private readonly GObjectDB m_db;
        /// <summary>
        /// Set only by a successful OpenPackageFile; while it is null, ImportPackagesToGalaxy
        /// reports failure.
        /// </summary>
        private string m_packageFilePath;
        /// <summary>
        /// Reset at the start of each export, so a cancel made before an export begins has no
        /// effect on it.
        /// </summary>
        private bool m_cancelled;

        public ImportExportPackages(GObjectDB db)
        {
            m_db = db;
        }

        /// <summary>
        /// Takes the package for the next import; fails when it holds no File1.cab.
        /// </summary>
        public void OpenPackageFile(string packageFilePath, out EPACKAGEOPERATIONSTATUS status, out string message)
        {
            // The extraction here only proves that File1.cab is present; the import extracts it
            // again.
            using (TempFolderUtility folder = new TempFolderUtility(true))
            {
                if (!File.Exists(packageFilePath) || CabFileUtilityWrapper.CabfilextractionPath(packageFilePath, "File1.cab", folder.ToString(), false) == null)
                {
                    status = EPACKAGEOPERATIONSTATUS.epstFailure;
                    message = "The file is not a valid package file.";
                    return;
                }
            }
            m_packageFilePath = packageFilePath;
            status = EPACKAGEOPERATIONSTATUS.epstSuccess;
            message = string.Empty;
        }

        /// <summary>
        /// Adds the package's symbols to the root folder. A symbol already there is replaced with
        /// rai_OVERWRITE and kept otherwise. The option text is not read here.
        /// </summary>
        public void ImportPackagesToGalaxy(E_RESOLVE_NAME_CONFLICT_ACTION nameConflictAction, E_RESOLVE_VERSION_CONFLICT_ACTION versionConflictAction, string options, IGalaxyManagerProgressNotify notify)
        {
            using (TempFolderUtility folder = new TempFolderUtility(true))
            {
                // File1.cab and then its content are extracted into the same temporary folder that
                // Manifest.xml and the .aaDisp files are read from.
                string cabFile = m_packageFilePath == null ? null : CabFileUtilityWrapper.CabfilextractionPath(m_packageFilePath, "File1.cab", folder.ToString(), false);
                if (cabFile == null || !CabFileUtilityWrapper.ExtractAlFilesFromCab(cabFile, folder.ToString()))
                {
                    notify.OnComplete(EPACKAGEOPERATIONSTATUS.epstFailure, "The file is not a valid package file.");
                    return;
                }
                XElement manifest;
                using (XmlReader reader = XmlReader.Create(Path.Combine(folder.ToString(), "Manifest.xml"), new XmlReaderSettings { XmlResolver = null }))
                {
                    manifest = XElement.Load(reader);
                }
                // Only the first derived_instances element anywhere in the manifest is read; an
                // empty list skips the loop and reports success with "0 of 0".
                List<string> names = manifest.Descendants("derived_instances").Take(1).Elements("instance").Select(i => (string)i.Attribute("tag_name")).ToList();
                int failed = 0;
                for (int n = 0; n < names.Count; n++)
                {
                    // Path.GetFileName keeps only the last segment of the tag name to find the
                    // file, while the database lookup below uses the full name.
                    byte[] definition = File.ReadAllBytes(Path.Combine(folder.ToString(), Path.GetFileName(names[n]) + ".aaDisp"));
                    IGObjectItem item;
                    string status;
                    // A symbol that is kept rather than replaced does not count as failed.
                    if (m_db.GetItemDataFromName(names[n], out item))
                    {
                        if (versionConflictAction == E_RESOLVE_VERSION_CONFLICT_ACTION.rai_OVERWRITE)
                        {
                            m_db.SetItemDefinition(item.Id, definition);
                            status = names[n] + " replaced";
                        }
                        else
                        {
                            status = names[n] + " kept, it is already there";
                        }
                    }
                    else if (m_db.AddItem(0, names[n], definition, out item, out status))
                    {
                        status = names[n] + " imported";
                    }
                    else
                    {
                        failed++;
                        status = names[n] + " not imported: " + status;
                    }
                    // Percent of names handled, rounded down: 4 names report 25, 50, 75, 100, and
                    // 3 names report 33, 66, 100.
                    notify.OnProgress((n + 1) * 100 / names.Count, status);
                }
                // Saved once after the loop, even when some symbols failed.
                m_db.Save();
                notify.OnComplete(failed == 0 ? EPACKAGEOPERATIONSTATUS.epstSuccess : EPACKAGEOPERATIONSTATUS.epstFailure, string.Format("{0} of {1} symbols imported.", names.Count - failed, names.Count));
            }
        }

        /// <summary>
        /// Writes the first count symbols of the ids into a package, reporting each to the sink;
        /// a sink answer of false or CancelExportOperation stops it, and no package is written.
        /// The two options are not read here.
        /// </summary>
        public void ExportPackagesEx3(int count, int[] ids, IImportExportSink sink, string packageFilePath, bool option1, bool option2)
        {
            m_cancelled = false;
            using (TempFolderUtility content = new TempFolderUtility(true))
            using (TempFolderUtility package = new TempFolderUtility(true))
            {
                XElement instances = new XElement("derived_instances");
                bool stopped = false;
                for (int n = 0; n < count && !stopped; n++)
                {
                    IGObjectItem item;
                    // An id not in the database is named by its invariant digits, so id 42 would
                    // be written as 42.aaDisp.
                    string name = m_db.GetItemDataFromId(ids[n], out item) ? item.Name : ids[n].ToString(CultureInfo.InvariantCulture);
                    byte[] definition = m_db.GetItemDefinition(ids[n]);
                    // A symbol with no definition gets no file and no manifest entry, but it is
                    // still reported to the sink, as oer_FAILED.
                    if (definition != null)
                    {
                        File.WriteAllBytes(Path.Combine(content.ToString(), name + ".aaDisp"), definition);
                        instances.Add(new XElement("instance", new XAttribute("tag_name", name)));
                    }
                    // m_cancelled is read after the sink call, so a cancel made during that call
                    // also stops the loop after this symbol.
                    stopped = !sink.OnObjectExportProcessed(n + 1, count, name, definition != null ? E_OBJECT_EXPORT_RESULT.oer_SUCCESS : E_OBJECT_EXPORT_RESULT.oer_FAILED, name + (definition != null ? " exported" : " has no definition")) || m_cancelled;
                }
                if (!stopped)
                {
                    // The manifest lists only the symbols that were written; the inner cab is
                    // built in the second folder, so the outer cab holds only File1.cab.
                    new XElement("Manifest", instances).Save(Path.Combine(content.ToString(), "Manifest.xml"));
                    CabFileUtilityWrapper.CreateCabFromFolder(content.ToString(), Path.Combine(package.ToString(), "File1.cab"));
                    CabFileUtilityWrapper.CreateCabFromFolder(package.ToString(), packageFilePath);
                }
                // 1 tells the sink the export stopped without writing a package; 0 tells it the
                // package was written.
                sink.OnExportComplete(stopped ? 1 : 0);
            }
        }

        /// <summary>
        /// Stops a running export after the symbol it is on.
        /// </summary>
        public void CancelExportOperation()
        {
            m_cancelled = true;
        }
    }
}
