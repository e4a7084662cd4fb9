/*
 * Paints a grid cell as a push button whose face is a rectangle filled with the cell's Color
 * value, and switches the button between pressed and normal looks on mouse events. Paint draws
 * that face into a bitmap sized from the cell. It then hands the bitmap to ButtonRenderer together
 * with the state field that the mouse handlers set.
 */
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace WPFDocument.MobileAccess
{
    public class IndGridButtonColor : DataGridViewButtonCell
    {
        #region Overridden methods

        protected override void Paint(Graphics graphics,
            Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
             DataGridViewElementStates elementState, object value,
            object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle,
             DataGridViewPaintParts paintParts)
        {
            // A null value gives a black face; any other value must be a Color, or the cast at the
            // brush throws.
            if (value == null)
                value = Color.Black;

            // Make the button size a relation of the containing cell size:
            // 70% width and 80% height from the parent cell size.
            var buttonSize = new Size(
                (int)((cellBounds.Width / 100.0f) * 70),
                (int)((cellBounds.Height / 100.0f) * 80));

            // For a 100x30 cell, the face bitmap is 70x24 pixels.
            var roundedBitmap = new Bitmap(buttonSize.Width, buttonSize.Height);
            var roundGraphics = Graphics.FromImage(roundedBitmap);

            var roundRect = new Rectangle(new Point(0, 0), buttonSize);
            // Continuing the example, the rectangle becomes 66x20 at (2,2).
            roundRect.Inflate(-2, -2); // shrink by 2px border

            var pen = new Pen(Color.Black);
            pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;

            using (var brush = new SolidBrush((Color)value))
                roundGraphics.FillRectangle(brush, roundRect);
            roundGraphics.DrawRectangle(pen, roundRect);
            pen.Dispose();
            roundGraphics.Dispose();

            // Moves the face rectangle into grid coordinates; with height 20 it sits 20/2 - 20/4 =
            // 5 pixels below the cell top, plus the 2-pixel inset.
            roundRect.Offset(cellBounds.Left, cellBounds.Top + (roundRect.Height / 2) - (roundRect.Height / 4));
            ButtonRenderer.DrawButton(graphics, cellBounds, roundedBitmap, roundRect, false, _buttonState);
            roundedBitmap.Dispose();
        }
        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // Only the state is stored here, so the pressed look appears on the cell's next
            // repaint.
            _buttonState = System.Windows.Forms.VisualStyles.PushButtonState.Pressed;
        }
        protected override void OnMouseUp(DataGridViewCellMouseEventArgs e)
        {
            _buttonState = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
        }

        #endregion

        #region Properties 
        private System.Windows.Forms.VisualStyles.PushButtonState _buttonState = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
        #endregion


    }
}
