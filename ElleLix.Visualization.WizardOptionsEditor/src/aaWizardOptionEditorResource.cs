namespace ElleLix.Visualization.WizardOptionsEditor
{
    using System.Drawing;
    using System.IO;

    /// <summary>
    /// The images of the wizard options editor, embedded in this assembly under Resources.
    /// </summary>
    internal static class aaWizardOptionEditorResource
    {
        /// <summary>
        /// Gets the embedded icon of that file name as an image.
        /// </summary>
        /// <param name="name">The file name, such as "TreeOption.ico".</param>
        /// <returns>The image.</returns>
        internal static Image GetImageResource(string name)
        {
            using (Stream stream = typeof(aaWizardOptionEditorResource).Assembly.GetManifestResourceStream(typeof(aaWizardOptionEditorResource).Namespace + ".Resources." + name))
            using (Icon icon = new Icon(stream))
            {
                return icon.ToBitmap();
            }
        }
    }
}
