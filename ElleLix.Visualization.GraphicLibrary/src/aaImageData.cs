namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Drawing;
    using System.IO;

    /// <summary>
    /// A picture kept in a graphic: the name of the file it came from, the file's bytes (what the
    /// graphic keeps) and the picture made from them.
    /// </summary>
    public class aaImageData : IDisposable
    {
        public string Name { get; private set; } = string.Empty;

        public byte[] Data { get; private set; }

        public Image Image { get; set; }

        /// <summary>
        /// Takes the picture read from the stream of the named file.
        /// </summary>
        public void Set(string name, Image image, MemoryStream stream)
        {
            Name = name ?? string.Empty;
            Data = stream != null ? stream.ToArray() : null;
            Image = image;
        }

        /// <summary>
        /// Reads the picture of the file.
        /// </summary>
        public void Load(string path)
        {
            MemoryStream stream = new MemoryStream(File.ReadAllBytes(path));
            // The picture reads from its stream for as long as it lives, so the stream stays open.
            Set(Path.GetFileName(path), Image.FromStream(stream), stream);
        }

        public void Dispose()
        {
            if (Image != null)
            {
                Image.Dispose();
                Image = null;
            }
        }
    }
}
