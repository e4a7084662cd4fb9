/*
 * Abstract base for grids of swatches. A subclass hands its squares to SetSquares and paints each
 * one in DrawSquare, while the base lays the squares out in rows, draws their borders and draws a
 * highlight around the selected one. A click on a square selects it, calls OnSquareSelected and
 * then raises ColorChanged. With ColorChangeEventOnlyOnEnter set, the click only selects, and
 * Enter raises the event instead. The transparency this base reports is always 0.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// Base of the swatch panels: a grid of squares of which one is selected. A click (or, while
    /// ColorChangeEventOnlyOnEnter is set, the Enter key) on a square selects it and reports its
    /// color through ColorChanged.
    /// </summary>
    public abstract class ColorSquarePanel : Panel
    {
        protected const int SquareSize = 16;
        protected const int SquareGap = 4;

        /// <summary>
        /// List order is layout order: square i goes to row i / perRow and column i % perRow.
        /// </summary>
        protected List<ColorSquare> m_squares = new List<ColorSquare>();
        private ColorSquare m_selectedColorSquare;
        /// <summary>
        /// When false, a click still focuses the panel but selects nothing.
        /// </summary>
        private bool m_selectable = true;

        public event ColorChangedEventHandler ColorChanged;

        protected ColorSquarePanel()
        {
            DoubleBuffered = true;
            TabStop = true;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColorSquare SelectedColorSquare
        {
            get { return m_selectedColorSquare; }
            // Only repaints; setting the selection here or through SetSelectedColor raises no
            // event.
            set { m_selectedColorSquare = value; Invalidate(); }
        }

        /// <summary>
        /// True when ColorChanged is raised only when Enter is pressed on the selected square.
        /// </summary>
        public bool ColorChangeEventOnlyOnEnter { get; set; }

        /// <summary>
        /// Selects the first square of the color (alpha aside); false when there is none.
        /// </summary>
        public bool SetSelectedColor(Color color)
        {
            foreach (ColorSquare square in m_squares)
            {
                // Compares red, green and blue only, so alpha is ignored; the first match in list
                // order wins.
                if (square.Color.R == color.R && square.Color.G == color.G && square.Color.B == color.B)
                {
                    SelectedColorSquare = square;
                    return true;
                }
            }
            SelectedColorSquare = null;
            return false;
        }

        protected void SetSquares(IEnumerable<ColorSquare> squares, bool selectable)
        {
            m_selectable = selectable;
            m_squares = new List<ColorSquare>(squares);
            // The old selection belongs to the replaced list, so it is dropped; LayoutSquares
            // repaints.
            m_selectedColorSquare = null;
            LayoutSquares();
        }

        protected void LayoutSquares()
        {
            // With ClientSize.Width 100, (100 - 4) / 20 gives 4 squares per row; the floor of 1
            // keeps a narrow panel to a single column.
            int perRow = System.Math.Max(1, (ClientSize.Width - SquareGap) / (SquareSize + SquareGap));
            for (int i = 0; i < m_squares.Count; i++)
            {
                // With 4 per row, square 5 is at column 1 and row 1, so its top-left corner is
                // (24, 24).
                m_squares[i].Bounds = new Rectangle(SquareGap + (i % perRow) * (SquareSize + SquareGap),
                    SquareGap + (i / perRow) * (SquareSize + SquareGap), SquareSize, SquareSize);
            }
            Invalidate();
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            LayoutSquares();
        }

        protected abstract void DrawSquare(Graphics g, ColorSquare square);

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (ColorSquare square in m_squares)
            {
                DrawSquare(e.Graphics, square);
                // The border is drawn after DrawSquare so that the subclass's fill does not cover
                // it.
                e.Graphics.DrawRectangle(SystemPens.ControlDark, square.Bounds);
            }
            if (m_selectedColorSquare != null)
            {
                Rectangle r = m_selectedColorSquare.Bounds;
                // The highlight sits 2 pixels outside the square, inside the 4-pixel gap.
                r.Inflate(2, 2);
                e.Graphics.DrawRectangle(SystemPens.Highlight, r);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Focus comes first so that a later Enter key press reaches OnKeyDown.
            Focus();
            if (!m_selectable)
                return;
            foreach (ColorSquare square in m_squares)
            {
                if (square.Bounds.Contains(e.Location))
                {
                    SelectedColorSquare = square;
                    OnSquareSelected(square);
                    if (!ColorChangeEventOnlyOnEnter)
                        OnColorChanged(new ColorChangedEventArgs(square.Color, 0));
                    return;
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Enter raises the event only in Enter mode and only while a square is selected.
            if (e.KeyCode == Keys.Enter && ColorChangeEventOnlyOnEnter && m_selectedColorSquare != null)
                OnColorChanged(new ColorChangedEventArgs(m_selectedColorSquare.Color, 0));
        }

        /// <summary>
        /// Called when a click selects a square.
        /// </summary>
        protected virtual void OnSquareSelected(ColorSquare square)
        {
        }

        protected virtual void OnColorChanged(ColorChangedEventArgs e)
        {
            if (ColorChanged != null)
                ColorChanged(this, e);
        }
    }
}
