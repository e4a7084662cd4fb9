using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;

namespace ElleLix.Visualization.AnimationEditor
{
	/// <summary>
	/// VisibilityPage is a container object for all the management
	/// of the Visibility SubEditors.
	/// </summary>
	[ToolboxItem(false)]
	public partial class aaVisibilityPage : ElleLix.Visualization.AnimationEditor.aaAnimationPage
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public aaVisibilityPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The tabs which should contained in the container.
		/// </summary>
		public override aaAnimationControlList GetSupportedTabs()
		{
			// Only Discrete gets a tab, so the visibility page always shows this single
			// control.
			aaAnimationControlList animationControls = new aaAnimationControlList();
			animationControls.Add(aaAnimationDataType.Discrete, new aaVisibilityControl());
			return animationControls;
		}
	}
}
