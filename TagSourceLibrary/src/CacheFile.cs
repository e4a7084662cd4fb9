/*
 * Writes one source's tags and structures to an XML file and reads them back in the same layout.
 * Save builds a TagIntegrationCache root holding a Tags list and a Structures list, whose members
 * sit under each Structure element. Load replaces both fields with what the file holds. The
 * path-only constructor suits Load and Delete. Save reads both fields, so it needs the
 * three-argument constructor or a successful Load first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TagSourceLibrary.Data;

namespace TagSourceLibrary
{
    /// <summary>
    /// The ".xmlti" cache of one source: its last tags and structures as XML, so that a source
    /// can be browsed at once, before its provider has been read again.
    /// </summary>
    public class CacheFile
    {
        private string _path;
        private Tag[] _tags;
        /// <summary>
        /// Loaded structure names match ignoring case, as in TagsSourceBase.
        /// </summary>
        private Dictionary<string, Structure> _structures;

        public CacheFile(string path)
        {
            _path = path;
        }

        public CacheFile(string path, Tag[] tags, Dictionary<string, Structure> structures)
            : this(path)
        {
            _tags = tags;
            _structures = structures;
        }

        public Tag[] Tags
        {
            get { return _tags; }
        }

        public Dictionary<string, Structure> Structures
        {
            get { return _structures; }
        }

        public void Save()
        {
            // Type is written through ToString, which gives the enum member's name; Load turns
            // that name back into the value with Enum.Parse. Each null value is left out as an
            // attribute, so a tag without a structure has no StructureName attribute.
            XElement cache = new XElement("TagIntegrationCache",
                new XElement("Tags", _tags.Select(t => new XElement("Tag",
                    Attribute("SourceName", t.SourceName),
                    Attribute("BrowseName", t.BrowseName),
                    Attribute("TargetName", t.TargetName),
                    Attribute("Type", t.Type),
                    Attribute("Size", t.Size),
                    Attribute("CommUrl", t.CommUrl),
                    Attribute("StructureName", t.StructureName)))),
                new XElement("Structures", _structures.Select(s => new XElement("Structure",
                    Attribute("Name", s.Key),
                    s.Value.Keys.Cast<string>().Select(key => new XElement("Member",
                        Attribute("Key", key),
                        Attribute("TargetName", s.Value[key].TargetName),
                        Attribute("OriginalName", s.Value[key].OriginalName),
                        Attribute("Type", s.Value[key].Type),
                        Attribute("CommUrl", s.Value[key].CommUrl)))))));

            // XElement.Save does not create missing folders, so the cache directory is created
            // first; this does nothing when it already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            cache.Save(_path);
        }

        /// <summary>
        /// False when there is no cache file yet; a damaged file throws.
        /// </summary>
        public bool Load()
        {
            if (!File.Exists(_path))
                return false;

            XElement cache = XElement.Load(_path);

            // A missing string attribute just reads as null, but Type and Size must be present:
            // Enum.Parse and the int cast throw on a missing attribute. This is how a damaged file
            // makes Load throw.
            _tags = cache.Element("Tags").Elements("Tag").Select(t => new Tag(
                (string)t.Attribute("SourceName"),
                (string)t.Attribute("BrowseName"),
                (string)t.Attribute("TargetName"),
                (TagType)Enum.Parse(typeof(TagType), (string)t.Attribute("Type")),
                (int)t.Attribute("Size"),
                (string)t.Attribute("CommUrl"),
                (string)t.Attribute("StructureName"))).ToArray();

            // Loading fills a new dictionary rather than adding to the old one, so structures from
            // an earlier Load do not linger.
            _structures = new Dictionary<string, Structure>(StringComparer.InvariantCultureIgnoreCase);
            foreach (XElement s in cache.Element("Structures").Elements("Structure"))
            {
                Structure structure = new Structure();
                foreach (XElement m in s.Elements("Member"))
                {
                    structure.Add((string)m.Attribute("Key"), new Member(
                        (string)m.Attribute("TargetName"),
                        (string)m.Attribute("OriginalName"),
                        (TagType)Enum.Parse(typeof(TagType), (string)m.Attribute("Type")),
                        (string)m.Attribute("CommUrl")));
                }
                // Dictionary.Add throws when two structures share a name, including names that
                // differ only in case, given the comparer above.
                _structures.Add((string)s.Attribute("Name"), structure);
            }

            return true;
        }

        public void Delete()
        {
            if (File.Exists(_path))
                File.Delete(_path);
        }

        /// <summary>
        /// Null values are left out, and read back as null.
        /// </summary>
        private static XAttribute Attribute(string name, object value)
        {
            return value == null ? null : new XAttribute(name, value.ToString());
        }
    }
}
