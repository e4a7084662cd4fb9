using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;

namespace ElleLix.Visualization.AnimationEditor
{
	/// <summary>
	/// This class implements the button with the static text 
	/// image on it that was in both the hyperlink and user
	/// input dialogs.  This is just a callthrough to the
	/// underlying button.
	/// </summary>
	public partial class aaStaticTextButtonControl : UserControl
	{
        /// <summary>
        /// Constructor
        /// </summary>
		public aaStaticTextButtonControl()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Access to the button.
		/// </summary>
		public aaNoKeyUpStaticTextButton StaticTextButton
		{
			get
			{
				// Returns the inner button created by InitializeComponent, so callers configure it
				// directly. This control adds no behavior of its own.
				return m_staticbuttonValue;
			}
		}
	}
}
