/*
 * Owner-drawn drop-down of line cap types, where each item is drawn as a short line with that cap
 * at its start or at its end. The constructor leaves the list empty, and Initialize fills it.
 * IsStartCap picks the end used for every item drawn afterward.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor.UIDropDowns;


namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
	public class aaLineCapComboBox : System.Windows.Forms.ComboBox
	{
		/// <summary>
		/// Horizontal inset in pixels on each side of an item.
		/// </summary>
		private const byte kBorder = 14;
		private System.Boolean m_startCap = true;

		public aaLineCapComboBox()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			DropDownStyle = ComboBoxStyle.DropDownList;
			DropDownWidth = 100;
		}

		/// <summary>
		/// Adds eight cap types and selects Flat; calling it again adds duplicates.
		/// </summary>
		public void Initialize()
		{
			Items.Add(aaLineCapType.Flat);
			Items.Add(aaLineCapType.Square);
			Items.Add(aaLineCapType.Round);
			Items.Add(aaLineCapType.Triangle);
			Items.Add(aaLineCapType.SquareAnchor);
			Items.Add(aaLineCapType.RoundAnchor);
			Items.Add(aaLineCapType.DiamondAnchor);
			Items.Add(aaLineCapType.ArrowAnchor);
			this.SelectedIndex = 0;
		}

		protected override void Dispose(System.Boolean disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns Flat when nothing is selected. The setter selects the matching item and leaves
		/// the selection unchanged if none matches; with duplicates, the last match wins because
		/// the loop does not stop.
		/// </summary>
		public ElleLix.Visualization.GraphicLibrary.aaLineCapType SelectedCap
		{
			get
			{
				if (Items != null && this.SelectedIndex >= 0)
				{
					return (aaLineCapType)Items[this.SelectedIndex];
				}
				return aaLineCapType.Flat;
			}
			set
			{
				if (Items != null)
				{
					for (int index = 0; index < Items.Count; index++)
					{
						if ((aaLineCapType)Items[index] == value)
						{
							this.SelectedIndex = index;
						}
					}
				}
			}
		}

		internal System.Boolean IsStartCap
		{
			set { m_startCap = value; }
		}

		protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
		{
			// An index of -1 means there is no item to draw.
			if (e.Index == -1)
			{
				return;
			}
			Point startPoint = new Point(e.Bounds.Left + kBorder, e.Bounds.Top + 7);
			Point endPoint = new Point(e.Bounds.Right - kBorder, e.Bounds.Top + 7);
			Color lineColor = Color.Black;
			if ((e.State & DrawItemState.Selected) != 0)
			{
				using (SolidBrush highlightBrush = new SolidBrush(SystemColors.Highlight))
				{
					e.Graphics.FillRectangle(highlightBrush, e.Bounds);
				}
				lineColor = Color.White;
			}
			aaLineCapType capType = (aaLineCapType)Items[e.Index];
			LineCap lineCap = aaLineStyleData.LineCapTypeToLineCap(capType);
			// The chosen cap is drawn at the start when m_startCap is true and at the end
			// otherwise, and the other end gets NoAnchor.
			aaLineEndsButton.DrawLineEnds(e.Graphics, e.Bounds, lineColor, 7, m_startCap ? lineCap : LineCap.NoAnchor, m_startCap ? LineCap.NoAnchor : lineCap);
			// Without focus or selection, the item area is repainted white and the line ends are drawn again
			// over it.
			if ((e.State & (DrawItemState.Focus | DrawItemState.Selected)) == 0)
			{
				e.Graphics.FillRectangle(Brushes.White, e.Bounds);
				aaLineEndsButton.DrawLineEnds(e.Graphics, e.Bounds, lineColor, 7, m_startCap ? lineCap : LineCap.NoAnchor, m_startCap ? LineCap.NoAnchor : lineCap);
			}
		}
	}
}
