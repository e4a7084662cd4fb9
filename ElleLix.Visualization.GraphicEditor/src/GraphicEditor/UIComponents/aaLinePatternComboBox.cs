using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// A drop-down list of the line patterns, each drawn as a line in its pattern; the item index
    /// is the pattern's value.
    /// </summary>
    public class aaLinePatternComboBox : ComboBox
    {
        public aaLinePatternComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Fills the list with the patterns.
        /// </summary>
        public void Initialize()
        {
            Items.Clear();
            foreach (aaLinePattern pattern in Enum.GetValues(typeof(aaLinePattern)))
                Items.Add(pattern);
        }

        public aaLinePattern SelectedLinePattern
        {
            get { return SelectedIndex >= 0 ? (aaLinePattern)SelectedIndex : aaLinePattern.Solid; }
            set
            {
                if (Items.Count == 0)
                    Initialize();
                SelectedIndex = (int)value;
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
                DrawPattern(e, (aaLinePattern)Items[e.Index]);
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        /// <summary>
        /// Draws a list item's pattern as a sample line across it.
        /// </summary>
        internal static void DrawPattern(DrawItemEventArgs e, aaLinePattern pattern)
        {
            bool selected = (e.State & DrawItemState.Selected) != 0;
            using (Pen pen = new Pen(selected ? SystemColors.HighlightText : SystemColors.WindowText, 2))
            {
                pen.DashStyle = (DashStyle)pattern;
                int y = e.Bounds.Top + e.Bounds.Height / 2;
                e.Graphics.DrawLine(pen, e.Bounds.Left + 4, y, e.Bounds.Right - 4, y);
            }
        }
    }
}
