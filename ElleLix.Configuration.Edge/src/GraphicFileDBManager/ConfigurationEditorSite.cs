/*
 * Loads a symbol's XML definition from the object database once, in the constructor, lets callers
 * read and change the size attributes on its root element, and writes the whole document back with
 * Commit. Each method checks m_definition first. When the bytes could not be parsed it is null, so
 * Validate returns false, SetSymbolSize does nothing, GetSymbolSize returns false and Commit
 * reports failure.
 */
namespace ElleLix.Visualization.GraphicConfiguration
{
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;
    using ElleLix.Configuration;
    using ElleLix.Visualization.GraphicFileDBProvider;

    /// <summary>
    /// A symbol opened for editing: its definition, whose root element holds its size (SizeMode,
    /// Width, Height), is written back by Commit.
    /// </summary>
    public class ConfigurationEditorSite
    {
        private readonly GObjectDB m_db;
        private readonly int m_id;
        private readonly XDocument m_definition;

        public ConfigurationEditorSite(GObjectDB db, int id)
        {
            m_db = db;
            m_id = id;
            byte[] definition = db.GetItemDefinition(id);
            try
            {
                // A null definition becomes an empty stream, which fails to parse and leaves
                // m_definition null through the catch; a null XmlResolver stops external resources
                // from being resolved.
                using (XmlReader reader = XmlReader.Create(new MemoryStream(definition ?? new byte[0]), new XmlReaderSettings { XmlResolver = null }))
                {
                    m_definition = XDocument.Load(reader);
                }
            }
            catch (XmlException)
            {
                m_definition = null;
            }
        }

        /// <summary>
        /// Whether the symbol's definition could be read.
        /// </summary>
        public bool Validate()
        {
            return m_definition != null;
        }

        public void SetSymbolSize(string sizeMode, int width, int height)
        {
            if (m_definition != null)
            {
                m_definition.Root.SetAttributeValue("SizeMode", sizeMode);
                // SetAttributeValue writes the integers as invariant text, which GetSymbolSize
                // parses back with InvariantCulture; a null sizeMode removes the attribute.
                m_definition.Root.SetAttributeValue("Width", width);
                m_definition.Root.SetAttributeValue("Height", height);
            }
        }

        /// <summary>
        /// False when the definition gives no width and height.
        /// </summary>
        public bool GetSymbolSize(out string sizeMode, out int width, out int height)
        {
            sizeMode = string.Empty;
            // -1 marks a size that is not there, but a failed parse below resets its out value to
            // 0: Width="12px" returns false with width 0 and height still -1.
            width = -1;
            height = -1;
            if (m_definition == null || m_definition.Root.Attribute("Width") == null || m_definition.Root.Attribute("Height") == null)
            {
                return false;
            }
            sizeMode = (string)m_definition.Root.Attribute("SizeMode") ?? string.Empty;
            return int.TryParse((string)m_definition.Root.Attribute("Width"), NumberStyles.Integer, CultureInfo.InvariantCulture, out width)
                && int.TryParse((string)m_definition.Root.Attribute("Height"), NumberStyles.Integer, CultureInfo.InvariantCulture, out height);
        }

        /// <summary>
        /// Writes the definition back to the repository.
        /// </summary>
        public EPACKAGEOPERATIONSTATUS Commit(out string errorMessage)
        {
            if (m_definition == null)
            {
                errorMessage = string.Format("Symbol {0} has no definition that can be read.", m_id);
                return EPACKAGEOPERATIONSTATUS.epstFailure;
            }
            // ToString omits any XML declaration; the text is encoded as UTF-8 and the database is
            // saved at once.
            m_db.SetItemDefinition(m_id, Encoding.UTF8.GetBytes(m_definition.ToString()));
            m_db.Save();
            errorMessage = string.Empty;
            return EPACKAGEOPERATIONSTATUS.epstSuccess;
        }
    }
}
