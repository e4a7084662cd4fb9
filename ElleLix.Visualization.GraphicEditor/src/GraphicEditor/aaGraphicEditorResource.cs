namespace ElleLix.Visualization.GraphicEditor
{
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Resources;

    /// <summary>
    /// The graphic editor's localized strings, read from aaGraphicEditorResource.resx, and its
    /// locale-independent images and icons, embedded in the assembly under their file names.
    /// </summary>
    public static class aaGraphicEditorResource
    {
        private static readonly ResourceManager s_resourceManager =
            new ResourceManager("ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource", typeof(aaGraphicEditorResource).Assembly);

        /// <summary>
        /// Returns the string stored under the given key for the current UI culture.
        /// </summary>
        public static string GetString(string name)
        {
            return s_resourceManager.GetString(name, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Returns a new image read from the embedded file of that name; the caller owns it.
        /// </summary>
        public static Image GetLocaleIndependentImage(string fileName)
        {
            using (Stream stream = OpenFile(fileName))
            using (Image image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// Returns a new icon read from the embedded file of that name; the caller owns it.
        /// </summary>
        public static Icon GetLocaleIndependentIcon(string fileName)
        {
            using (Stream stream = OpenFile(fileName))
            {
                return new Icon(stream);
            }
        }

        /// <summary>
        /// Returns a new cursor read from the embedded file of that name; the caller owns it.
        /// </summary>
        public static System.Windows.Forms.Cursor GetLocaleIndependentCursor(string fileName)
        {
            using (Stream stream = OpenFile(fileName))
            {
                return new System.Windows.Forms.Cursor(stream);
            }
        }

        /// <summary>
        /// Returns a new image list of the images of the given size the embedded strip of that
        /// name holds, from left to right; the caller owns it.
        /// </summary>
        public static System.Windows.Forms.ImageList GetLocaleIndependentImageList(int width, int height, string fileName)
        {
            System.Windows.Forms.ImageList imageList = new System.Windows.Forms.ImageList();
            imageList.ImageSize = new Size(width, height);
            imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            // The list cuts the strip when it first needs the images (under Mono), so it keeps it.
            imageList.Images.AddStrip(GetLocaleIndependentImage(fileName));
            return imageList;
        }

        private static Stream OpenFile(string fileName)
        {
            Stream stream = typeof(aaGraphicEditorResource).Assembly.GetManifestResourceStream(fileName);
            if (stream == null)
            {
                throw new MissingManifestResourceException(fileName);
            }
            return stream;
        }
    }
}
