/*
 * A borderless, see-through form placed exactly over a parent control's client area, which draws a
 * dashed rectangle from a fixed starting point to the current mouse position. It captures the
 * mouse when it loads, repaints on every move and closes itself on mouse up. The rectangle is
 * drawn twice, black and then white inset by one pixel, so it stays visible on both light and dark
 * content underneath.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicLibrary
{
    public class Rubberband : Form
    {
        /// <summary>
        /// Because the form covers the parent's client area from its origin, this point is in the
        /// parent's client coordinates and this form's coordinates at once.
        /// </summary>
        private Point m_startingPoint;
        private Pen m_penBlack;
        private Pen m_penWhite;

        /// <summary>
        /// This constructor creates no pens, so OnPaint draws nothing for a form built with it.
        /// </summary>
        public Rubberband()
        {
            InitializeComponent();
        }

        public Rubberband(Point startingPoint, System.Windows.Forms.Control parent)
        {
            m_penBlack = new Pen(Color.Black);
            m_penBlack.DashStyle = DashStyle.Dash;

            m_penWhite = new Pen(Color.White);
            m_penWhite.DashStyle = DashStyle.Dash;

            InitializeComponent();
            m_startingPoint = startingPoint;
            FormBorderStyle = FormBorderStyle.None;
            // Magenta is used as the transparency key, so the background is see-through and only
            // the rectangle is visible.
            BackColor = Color.Magenta;
            TransparencyKey = BackColor;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;

            this.DoubleBuffered = true;
            this.Size = parent.ClientSize;
            // The parent's client origin converted to screen coordinates; together with the
            // matching size, this makes the form's client coordinates equal to the parent's.
            this.Location = parent.PointToScreen(Point.Empty);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // With the mouse captured, the move and up events keep reaching this form even when
            // the cursor leaves it.
            Capture = true; // Start capturing mouse events.
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Update the in-progress rectangle.
            base.OnMouseMove(e);
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.Close();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Draw the rectangle.
            if (m_penBlack != null && m_penWhite != null)
            {
                // The cursor is read at paint time, so each repaint follows the latest position.
                // For example, with a start of (10,10) and the mouse at (50,30), the black
                // rectangle is (10,10,40,20) and the white one is (11,11,38,18).
                Point currentMouse = this.PointToClient(Control.MousePosition);
                int topLeftX = (m_startingPoint.X < currentMouse.X) ? m_startingPoint.X : currentMouse.X;
                int topYLeft = (m_startingPoint.Y < currentMouse.Y) ? m_startingPoint.Y : currentMouse.Y;

                e.Graphics.DrawRectangle(m_penBlack, topLeftX, topYLeft, Math.Abs(currentMouse.X - m_startingPoint.X), Math.Abs(currentMouse.Y - m_startingPoint.Y));
                e.Graphics.DrawRectangle(m_penWhite, topLeftX + 1, topYLeft + 1, Math.Abs(currentMouse.X - m_startingPoint.X) - 2, Math.Abs(currentMouse.Y - m_startingPoint.Y) - 2);
            }
        }

        protected override bool ShowWithoutActivation
        {
            get
            {
                // The overlay appears without taking activation away from the window underneath.
                return true;
            }
        }

        #region IDisposable Members
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);

            // The pens are disposed and set to null, so the null check in OnPaint skips drawing
            // after disposal.
            if (m_penBlack != null)
            {
                m_penBlack.Dispose();
                m_penBlack = null;
            }

            if (m_penWhite != null)
            {
                m_penWhite.Dispose();
                m_penWhite = null;
            }
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Rubberband";
        }
        #endregion

        #region Members
        private System.ComponentModel.IContainer components;
        #endregion
    }
}
