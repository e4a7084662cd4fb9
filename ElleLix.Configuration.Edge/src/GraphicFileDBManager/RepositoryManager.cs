namespace ElleLix.Visualization.GraphicFileDBManager.GraphicRepositoy
{
    using System;
    using ElleLix.Visualization.GraphicFileDBManager.GraphicConfiguration;

    /// <summary>
    /// The style library of a repository. Its editor and its import and export dialogs are not in
    /// this repository, so each of them refuses.
    /// </summary>
    public class RepositoryManager
    {
        private const string NoStyleLibrary = "The style library editor is not part of this installation.";

        public RepositoryManager(ConfigurationManager configurationManager)
        {
        }

        public void ConfigureStyleLibrary()
        {
            throw new NotSupportedException(NoStyleLibrary);
        }

        public void ImportStyleLibrary()
        {
            throw new NotSupportedException(NoStyleLibrary);
        }

        public void ExportStyleLibrary()
        {
            throw new NotSupportedException(NoStyleLibrary);
        }
    }
}
