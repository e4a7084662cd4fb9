namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// A symbol of an import folder: the folder it is kept in (its definition symbol.xml and its
    /// picture symbol.bmp), where it stands in the folder tree, and its name.
    /// </summary>
    public class SmartSymbolInfo
    {
        private string m_directory;
        internal string m_HierarchyPath;
        internal string m_Name;

        public SmartSymbolInfo(string directory, string hierarchyPath, string name)
        {
            // The import dialog joins folders with backslashes; the picture is read by GDI+, which
            // takes the system's separator only.
            m_directory = directory.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            m_HierarchyPath = hierarchyPath;
            m_Name = name;
        }

        public string XmlFilePath()
        {
            return System.IO.Path.Combine(m_directory, "symbol.xml");
        }

        public string ImageFilePath()
        {
            return System.IO.Path.Combine(m_directory, "symbol.bmp");
        }
    }
}
