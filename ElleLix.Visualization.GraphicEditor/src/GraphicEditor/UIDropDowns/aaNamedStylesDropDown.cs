using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryInternal;

namespace ElleLix.Visualization.GraphicEditor.UIDropDowns
{
    /// <summary>
    /// The list of the named style editor: the default style and the galaxy's named styles, by
    /// name.
    /// </summary>
    public class aaNamedStylesDropDown : aaEditorDropDownList
    {
        public aaNamedStylesDropDown(IWindowsFormsEditorService editorService, aaGlobalNamedStyleCollectionInfo namedStyles)
            : base(editorService)
        {
            if (namedStyles != null)
                Items.AddRange(namedStyles.NamedStyles());
        }

        /// <summary>
        /// The style taken from the list; null while none was.
        /// </summary>
        public new aaNamedStyleInfo SelectedItem
        {
            get { return AcceptValue ? (aaNamedStyleInfo)base.SelectedItem : null; }
            set { base.SelectedItem = value; }
        }

        /// <summary>
        /// Shows the list with the style of the given ID (as text) marked.
        /// </summary>
        public void ShowDropDown(object currentStyleId)
        {
            ushort id;
            if (currentStyleId != null && ushort.TryParse(currentStyleId.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
            {
                foreach (aaNamedStyleInfo style in Items)
                {
                    if (style.Id == id)
                        base.SelectedItem = style;
                }
            }
            ShowDropDown();
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
                TextRenderer.DrawText(e.Graphics, ((aaNamedStyleInfo)Items[e.Index]).Name, e.Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
}
