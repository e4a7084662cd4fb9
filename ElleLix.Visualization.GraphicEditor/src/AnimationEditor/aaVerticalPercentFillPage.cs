/*
 * Animation page for vertical percent fill. GetSupportedTabs builds a list with one entry, a new
 * aaVerticalPercentFillLinearControl keyed by Fill_Vertical, so each call creates a fresh editor
 * control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
	public class aaVerticalPercentFillPage : aaAnimationPage
	{
		private IContainer components;

		public aaVerticalPercentFillPage()
		{
			InitializeComponent();
		}

		public override aaAnimationControlList GetSupportedTabs()
		{
			aaAnimationControlList aaAnimationControlList = new aaAnimationControlList();
			aaAnimationControlList.Add(aaAnimationDataType.Fill_Vertical, new aaVerticalPercentFillLinearControl());
			return aaAnimationControlList;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(aaVerticalPercentFillPage));
			SuspendLayout();
			resources.ApplyResources(this, "$this");
			Name = "aaVerticalPercentFillPage";
			ResumeLayout(false);
		}
	}
}
