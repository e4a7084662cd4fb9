/*
 * Lists every line cap type in an owner-drawn editor drop-down and draws each one as a short
 * sample line through aaLineEndsButton. The cap goes on the start, the end, or both, as the two
 * flags say. The chosen cap is read and set through the list's own selection.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.UIDropDowns
{
    /// <summary>
    /// The line cap list of the start and end cap editors: each cap drawn on a sample line, at the
    /// start or at the end.
    /// </summary>
    public class aaLineEndsDropDown : aaEditorDropDownList
    {
        public aaLineEndsDropDown(IWindowsFormsEditorService editorService)
            : base(editorService)
        {
            // The items are the enum values themselves, in declaration order, so SelectedItem can
            // be cast straight back to aaLineCapType.
            foreach (aaLineCapType cap in System.Enum.GetValues(typeof(aaLineCapType)))
                Items.Add(cap);
        }

        public bool DrawStartCaps { get; set; }

        public bool DrawEndCaps { get; set; }

        public aaLineCapType SelectedCap
        {
            // With nothing selected the index is -1, so Flat is returned instead of casting a null
            // item.
            get { return SelectedIndex >= 0 ? (aaLineCapType)SelectedItem : aaLineCapType.Flat; }
            set { SelectedItem = value; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                LineCap cap = aaLineStyleData.LineCapTypeToLineCap((aaLineCapType)Items[e.Index]);
                Color color = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : SystemColors.WindowText;
                // The line sits at half the item height, for example 8 pixels down in a 16-pixel
                // row. An end whose flag is off gets NoAnchor and so shows no cap.
                aaLineEndsButton.DrawLineEnds(e.Graphics, e.Bounds, color, e.Bounds.Height / 2,
                    DrawStartCaps ? cap : LineCap.NoAnchor, DrawEndCaps ? cap : LineCap.NoAnchor);
            }
        }
    }
}
