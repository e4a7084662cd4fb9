using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicLibrary
{
	/// <summary>
	/// This control paints its Text on a yellow fill with a black border in 8pt Tahoma. The
	/// brushes, pen and font it owns are released in Dispose.
	/// </summary>
	public class aaToolTipWindow : System.Windows.Forms.Control
	{
		private System.ComponentModel.Container components;

		protected Brush	m_toolTipBrush;
		protected Brush	m_toolTipFillBrush;
		protected Pen	m_toolTipPen;
		protected Font	m_toolTipFont;

		public aaToolTipWindow()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

			m_toolTipFillBrush = new SolidBrush(Color.LightGoldenrodYellow);
			m_toolTipBrush = new SolidBrush(Color.Black);
			m_toolTipPen = new Pen(Color.Black);
			m_toolTipFont = new Font("Tahoma", 8);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}

				if (m_toolTipBrush != null) 
				{
					m_toolTipBrush.Dispose();
					m_toolTipBrush = null;
				}

				if (m_toolTipFillBrush != null) 
				{
					m_toolTipFillBrush.Dispose();
					m_toolTipFillBrush = null;
				}

				if (m_toolTipPen != null) 
				{
					m_toolTipPen.Dispose();
					m_toolTipPen = null;
				}

				if (m_toolTipFont != null) 
				{
					m_toolTipFont.Dispose();
					m_toolTipFont = null;
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		protected override void OnResize( System.EventArgs e)
		{
			Refresh();
			base.OnResize(e);
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			// Calculate the width and height of the ToolTip
			SizeF tooltipSize = pe.Graphics.MeasureString(Text, m_toolTipFont);
			// The control sizes itself to its text on every paint. SizeF.ToSize truncates, so a
			// measured 52.7 x 13.4 becomes 52 x 13.
			Size = tooltipSize.ToSize();

			Rectangle myClient = ClientRectangle;
			pe.Graphics.FillRectangle(m_toolTipFillBrush, myClient);          

			// Adjust the size by one to fit entire Control on Graphics.
			aaRectangleStruct myClientStruct = new aaRectangleStruct(myClient);
			// DrawRectangle covers width+1 by height+1 pixels. Shrinking by one keeps the right
			// and bottom edges visible: a 100x20 client gives an outline from 0..99 by 0..19.
			myClientStruct.Width -= 1;
			myClientStruct.Height -= 1;
			pe.Graphics.DrawRectangle(m_toolTipPen,
				myClientStruct.X,
				myClientStruct.Y,
				myClientStruct.Width,
				myClientStruct.Height);           

			pe.Graphics.DrawString(Text, m_toolTipFont, m_toolTipBrush, 0.0f, 0.0f);
			base.OnPaint(pe);
        }
	}
}
