// Stand-in for the configuration side (ElleLix.Configuration.Internal), which is not part of this repository: the package import of a repository.
namespace ElleLix.Configuration.Internal
{
    public interface IImportExport2
    {
        void OpenPackageFile(string packageFilePath, out EPACKAGEOPERATIONSTATUS status, out string message);

        /// <summary>
        /// Imports the package opened last, reporting to the notify.
        /// </summary>
        void ImportPackagesToGalaxy(E_RESOLVE_NAME_CONFLICT_ACTION nameConflictAction, E_RESOLVE_VERSION_CONFLICT_ACTION versionConflictAction, string targetFolder, IGalaxyManagerProgressNotify notify);
    }
}
