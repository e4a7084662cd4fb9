// Stand-in for the cabinet file utility of the graphic repository, which is not part of this repository: packages and the cabinets in them are ZIP archives here.
namespace ElleLix.Visualization.GraphicFileDBManager.Common
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;

    public static class CabFileUtilityWrapper
    {
        /// <summary>
        /// Extracts one file of an archive into the folder and gives its path; null when the
        /// archive cannot be read or holds no such file.
        /// </summary>
        public static string CabfilextractionPath(string archiveFile, string fileName, string destDirectory, bool overwrite)
        {
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(archiveFile))
                {
                    ZipArchiveEntry entry = archive.Entries.FirstOrDefault(e => string.Equals(e.FullName, fileName, StringComparison.OrdinalIgnoreCase));
                    if (entry == null)
                    {
                        return null;
                    }
                    string path = Path.Combine(destDirectory, Path.GetFileName(fileName));
                    entry.ExtractToFile(path, overwrite);
                    return path;
                }
            }
            catch (Exception exception) when (exception is InvalidDataException || exception is IOException)
            {
                return null;
            }
        }

        /// <summary>
        /// Extracts every file of an archive into the folder. False when the archive cannot be
        /// read or names a file outside the folder.
        /// </summary>
        public static bool ExtractAlFilesFromCab(string cabFile, string destDirectory)
        {
            string root = Path.GetFullPath(destDirectory + Path.DirectorySeparatorChar);
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(cabFile))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        string path = Path.GetFullPath(Path.Combine(root, entry.FullName));
                        if (!path.StartsWith(root, StringComparison.Ordinal))
                        {
                            return false;
                        }
                        entry.ExtractToFile(path, true);
                    }
                }
                return true;
            }
            catch (Exception exception) when (exception is InvalidDataException || exception is IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes an archive of the files of a folder.
        /// </summary>
        public static void CreateCabFromFolder(string sourceDirectory, string cabFile)
        {
            File.Delete(cabFile);
            ZipFile.CreateFromDirectory(sourceDirectory, cabFile);
        }
    }
}
