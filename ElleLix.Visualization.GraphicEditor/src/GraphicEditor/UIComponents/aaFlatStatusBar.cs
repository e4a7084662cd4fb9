using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
	/// <summary>
	/// Summary description for aaFlatStatusBar.
	/// </summary>
	public class aaFlatStatusBar : StatusBar
	{
		public aaFlatStatusBar() : base()
		{
		}

		/// <summary>
		/// Only panels of type aaFlatStatusBarPanel draw themselves flat; any other owner-drawn
		/// panel gets the default handling.
		/// </summary>
		protected override void OnDrawItem(StatusBarDrawItemEventArgs sbdiea)
		{
			// if the control is FlatStatusbar, draw flat.
			if(sbdiea.Panel is aaFlatStatusBarPanel)
				((aaFlatStatusBarPanel)sbdiea.Panel).DrawPanel(sbdiea);
			else
				// otherwise draw it the way it suppose to be.
				base.OnDrawItem (sbdiea);
		}
	}
}
