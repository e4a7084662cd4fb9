/*
 * Swatch panel with one square for each distinct HatchStyle, each drawn in the dialog's current
 * pattern colors. A click builds a pattern fill from the square's style and those colors, gives it
 * to the dialog, then updates the label, calls PatternSelected and refreshes the preview.
 * SetSelectedPattern only marks a square and updates the label, without giving the dialog a fill.
 * Initialize has to supply the dialog before a click has any effect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// The hatch patterns, drawn in the dialog's pattern colors. A click makes the pattern the
    /// dialog's pattern fill.
    /// </summary>
    public class PatternPanel : ColorSquarePanel
    {
        private aaFillStyleSelectionDialog m_dialog;

        public void Initialize(aaFillStyleSelectionDialog dialog)
        {
            m_dialog = dialog;
            List<ColorSquare> squares = new List<ColorSquare>();
            foreach (HatchStyle style in Enum.GetValues(typeof(HatchStyle)))
            {
                // Several HatchStyle names share the same value, so Enum.GetValues repeats values;
                // this keeps one square for each.
                if (!squares.Exists(s => s.Pattern == style))
                    squares.Add(new ColorSquare(style));
            }
            SetSquares(squares, true);
        }

        /// <summary>
        /// Selects the square of the pattern.
        /// </summary>
        public void SetSelectedPattern(HatchStyle pattern)
        {
            // Find returns null for a pattern with no square, which clears the selection; the
            // label changes only on a match.
            SelectedColorSquare = m_squares.Find(s => s.Pattern == pattern);
            if (SelectedColorSquare != null && m_dialog != null)
                m_dialog.UpdatePatternLabel(pattern.ToString());
        }

        /// <summary>
        /// Draws the squares again in the dialog's current pattern colors.
        /// </summary>
        public void UpdatePatternSquares()
        {
            // DrawSquare reads the dialog's colors each time it draws, so a repaint is enough to
            // show new colors.
            Invalidate();
        }

        protected override void OnSquareSelected(ColorSquare square)
        {
            if (m_dialog == null)
                return;
            using (aaColor fore = new aaColor(m_dialog.PatternForeColor))
            using (aaColor back = new aaColor(m_dialog.PatternBackColor))
            using (aaPatternFill fill = new aaPatternFill(square.Pattern, fore, back))
            {
                m_dialog.PatternFill = fill;
            }
            m_dialog.UpdatePatternLabel(square.Pattern.ToString());
            m_dialog.PatternSelected();
            m_dialog.UpdatePreview();
        }

        protected override void DrawSquare(Graphics g, ColorSquare square)
        {
            // Without a dialog, patterns are drawn black on white.
            Color fore = m_dialog != null ? m_dialog.PatternForeColor : Color.Black;
            Color back = m_dialog != null ? m_dialog.PatternBackColor : Color.White;
            using (HatchBrush brush = new HatchBrush(square.Pattern, fore, back))
                g.FillRectangle(brush, square.Bounds);
        }
    }
}
