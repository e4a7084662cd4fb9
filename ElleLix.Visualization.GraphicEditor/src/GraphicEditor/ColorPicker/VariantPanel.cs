/*
 * Shows one 40-pixel square per gradient variant in a single row, paints each with a copy of the
 * dialog's gradient set to that variant, and outlines the selected square. Initialize must run
 * first to give the panel its dialog and its variant list; the squares are painted from the
 * dialog's current gradient each time the panel paints. A click on a square selects it and raises
 * GradientVariantChanged, while SelectVariant called from code selects without raising the event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// The variants of the dialog's gradient, one square each, drawn with the gradient. A click
    /// picks a variant.
    /// </summary>
    public class VariantPanel : Panel
    {
        private const int SquareSize = 40;
        private const int SquareGap = 6;

        private aaFillStyleSelectionDialog m_dialog;
        private List<aaGradientVariant> m_variants = new List<aaGradientVariant>();
        private aaGradientVariant m_selected;

        public event GradientVariantChangedEventHandler GradientVariantChanged;

        public VariantPanel()
        {
            DoubleBuffered = true;
        }

        public void Initialize(aaFillStyleSelectionDialog dialog, aaGradientVariant variant)
        {
            m_dialog = dialog;
            // Every value of the enum becomes one square, in declaration order, and the list order
            // fixes each square's position.
            m_variants = new List<aaGradientVariant>((aaGradientVariant[])Enum.GetValues(typeof(aaGradientVariant)));
            m_selected = variant;
            Invalidate();
        }

        public void SelectVariant(aaGradientVariant variant)
        {
            m_selected = variant;
            Invalidate();
        }

        /// <summary>
        /// Draws the squares again with the dialog's current gradient.
        /// </summary>
        public void UpdateVariantSquares()
        {
            Invalidate();
        }

        /// <summary>
        /// Square i starts at x = 6 + i * 46 and y = 6, so square 2 covers x 98 to 138. A click in
        /// one of the 6-pixel gaps hits no square.
        /// </summary>
        private Rectangle SquareBounds(int index)
        {
            return new Rectangle(SquareGap + index * (SquareSize + SquareGap), SquareGap, SquareSize, SquareSize);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            aaGradientFill gradient = m_dialog != null ? m_dialog.GradientFill : null;
            for (int i = 0; i < m_variants.Count; i++)
            {
                Rectangle bounds = SquareBounds(i);
                if (gradient != null)
                {
                    // The clone is disposed after each square, so the dialog's own gradient keeps
                    // its variant. Without a gradient only the outlines are drawn.
                    using (aaGradientFill variant = (aaGradientFill)gradient.Clone())
                    {
                        variant.GradientVariant = m_variants[i];
                        using (aaFillStyle style = new aaFillStyle(variant))
                        using (Brush brush = style.CreateBrush(bounds))
                        {
                            if (brush != null)
                                e.Graphics.FillRectangle(brush, bounds);
                        }
                    }
                }
                e.Graphics.DrawRectangle(m_variants[i] == m_selected ? SystemPens.Highlight : SystemPens.ControlDark, bounds);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            for (int i = 0; i < m_variants.Count; i++)
            {
                // The first square containing the point is taken, and the selection is set before
                // the event is raised, so handlers already see it.
                if (SquareBounds(i).Contains(e.Location))
                {
                    SelectVariant(m_variants[i]);
                    if (GradientVariantChanged != null)
                        GradientVariantChanged(this, new GradientVariantChangedEventArgs(m_variants[i]));
                    return;
                }
            }
        }
    }
}
