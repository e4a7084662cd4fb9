/*
 * An owner-drawn Windows Forms combo box that draws IComboBoxItem entries in bold or regular type,
 * with aaComboBoxItem as a wrapper that pairs any value with that flag. The selected item is
 * cached in m_selectedItem when the selection changes or is committed. The edit area is drawn from
 * that cache, while list rows are drawn from Items. Entries that aren't IComboBoxItem, or that
 * wrap null, fall back to the base drawing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
	internal class aaCustomComboBox : System.Windows.Forms.ComboBox
	{
		/// <summary>
		/// Takes SelectedItem on the first draw that finds this field null.
		/// </summary>
		protected object m_selectedItem = null;

        public aaCustomComboBox()
		{
			this.DrawMode = DrawMode.OwnerDrawVariable;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();

            SolidBrush brush = null;
            IComboBoxItem item = null;

            // Highlighted rows use the system highlight text color and other rows plain black; the
            // brush is disposed by the using block below.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				brush = new SolidBrush(SystemColors.HighlightText);
            }
            else
            {
                brush = new SolidBrush(Color.Black);
            }

            using (brush)
            {
                if (this.m_selectedItem == null)
                {
                    this.m_selectedItem = this.SelectedItem;
                }

                //below if condition to find the App driven item for combobox load (or) already selected.
                if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
                {
                    item = this.m_selectedItem as IComboBoxItem;
                }
                else if (e.Index >= 0)
                {
                    //retrieve current user selected item to draw as per isBold is set
                    item = this.Items[e.Index] as IComboBoxItem;
                }

                if (item != null && item.Item != null)
                {
                    Font font = null;
                    string stringItem = item.Item.ToString();

                    // A new Font is made for each item, keeping the combo box's style and adding
                    // bold when asked, and it is disposed after drawing.
                    if (item.Bold)
                    {
                        font = new Font(this.Font, this.Font.Style | FontStyle.Bold);
                    }
                    else
                    {
                        font = new Font(this.Font, this.Font.Style);
                    }

                    e.Graphics.DrawString(stringItem, font, brush, e.Bounds.X, e.Bounds.Y);//letf and top
                    font.Dispose();
                }
                else
                {
                    //draw by base combobox (or) item is not of IComboBoxItem interface
                    base.OnDrawItem(e);
                }
            }
		}

		protected override void OnSelectionChangeCommitted(EventArgs e)
		{
			this.m_selectedItem = this.SelectedItem;
            base.OnSelectionChangeCommitted(e);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			this.m_selectedItem = this.SelectedItem;
			base.OnSelectedIndexChanged(e);
            // Redraws so the edit area shows the newly cached item.
            this.Invalidate();
        }
	}

	internal class aaComboBoxItem : IComboBoxItem
	{
        protected object m_item = null;
        protected bool m_bold = false;

        internal aaComboBoxItem(object item, bool bold)
		{
			this.m_item = item;
			this.m_bold = bold;
		}
		public Object Item
		{
			get
			{
				return this.m_item;
			}
			set
			{
				this.m_item = value;
			}
		}
		public Boolean Bold
		{
			get
			{
				return this.m_bold;
			}
			set
			{
				this.m_bold = value;
			}
		}
        public override string ToString()
		{
			if (this.m_item != null)
			{
				return this.m_item.ToString();
			}
			return string.Empty;
		}
		/// <summary>
		/// Two items are equal when their wrapped values are equal, and obj may be either another
		/// IComboBoxItem or the raw value itself.
		/// </summary>
		public override bool Equals(object obj)
		{
            IComboBoxItem item = obj as IComboBoxItem;
			if (item != null)
			{
				return object.Equals(this.Item, item.Item);
			}
			return object.Equals(this.Item, obj);
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
