namespace ElleLix.Visualization.GraphicFileDBManager.Common
{
    using System;
    using System.IO;

    /// <summary>
    /// A new folder under the temporary folder; ToString gives its path.
    /// </summary>
    public class TempFolderUtility : IDisposable
    {
        private readonly string m_path;
        private readonly bool m_deleteOnDispose;

        /// <param name="deleteOnDispose">Whether Dispose removes the folder with what it holds.</param>
        public TempFolderUtility(bool deleteOnDispose)
        {
            m_deleteOnDispose = deleteOnDispose;
            m_path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_path);
        }

        public override string ToString()
        {
            return m_path;
        }

        public void Dispose()
        {
            if (m_deleteOnDispose && Directory.Exists(m_path))
            {
                Directory.Delete(m_path, true);
            }
        }
    }
}
