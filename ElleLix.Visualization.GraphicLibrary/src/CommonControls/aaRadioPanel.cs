/*
 * Arranges its child radio buttons in equal slices along one row or one column, as chosen by
 * LayoutStyle, and applies one shared FlatStyle to every child. Changing LayoutStyle calls
 * PerformLayout, which runs OnLayout and so the matching layout routine.
 */
namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;

    internal class aaRadioPanel : ContainerControl
    {
        private FlatStyle m_flatStyle = FlatStyle.Standard;
        private aaLayoutStyle m_layout = aaLayoutStyle.Vertical;

        internal aaRadioPanel()
        {
        }

        internal void AddButton(RadioButton btn)
        {
            // The child is added through ThreadSupport.Invoke; the flat style is set on the button
            // afterwards.
            ThreadSupport.Invoke(this, () => this.Controls.Add(btn));
            btn.FlatStyle = this.m_flatStyle;
        }

        private void LayoutHorizontal()
        {
            if (this.Controls.Count != 0)
            {
                // Child bounds are set on a copy of the control collection. Integer division drops
                // the remainder: a width of 100 with 3 buttons gives widths of 33 at x 0, 33 and
                // 66, leaving 1 pixel unused.
                ArrayList list = new ArrayList(this.Controls);
                Size size = new Size(this.Width / this.Controls.Count, this.Height);
                int x = 0;
                foreach (Control control in list)
                {
                    control.Bounds = new Rectangle(new Point(x, 0), size);
                    x += size.Width;
                }
            }
        }

        private void LayoutVertical()
        {
            if (this.Controls.Count != 0)
            {
                ArrayList list = new ArrayList(this.Controls);
                // Same scheme as the horizontal layout, with the height split into equal slices.
                Size size = new Size(this.Width, this.Height / this.Controls.Count);
                int y = 0;
                foreach (Control control in list)
                {
                    control.Bounds = new Rectangle(new Point(0, y), size);
                    y += size.Height;
                }
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            // Any style other than Horizontal is laid out vertically, and base layout is not
            // called.
            if (this.m_layout == aaLayoutStyle.Horizontal)
            {
                this.LayoutHorizontal();
            }
            else
            {
                this.LayoutVertical();
            }
        }

        public System.Windows.Forms.FlatStyle FlatStyle
        {
            get
            {
                return this.m_flatStyle;
            }
            set
            {
                if (this.m_flatStyle != value)
                {
                    this.m_flatStyle = value;
                    // Every child is cast to ButtonBase when the style changes.
                    foreach (ButtonBase base2 in this.Controls)
                    {
                        base2.FlatStyle = this.m_flatStyle;
                    }
                }
            }
        }

        internal aaLayoutStyle LayoutStyle
        {
            get
            {
                return this.m_layout;
            }
            set
            {
                if (this.m_layout != value)
                {
                    this.m_layout = value;
                    // Rearranges the children at once in the new direction.
                    this.PerformLayout();
                }
            }
        }
    }
}
