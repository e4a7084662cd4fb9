/*
 * Declares the animation page for vertical location. GetSupportedTabs reports one tab, keyed
 * LocationVertical_1 and backed by aaLocationVerticalLinearControl, which supplies the editing
 * controls.
 */
using System.ComponentModel;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
	public class aaLocationVerticalPage : aaAnimationPage
	{
		private System.ComponentModel.IContainer components;

		public aaLocationVerticalPage()
		{
			InitializeComponent();
		}

		public override aaAnimationControlList GetSupportedTabs()
		{
			aaAnimationControlList tabList = new aaAnimationControlList();
			// A new control is built on every call, so each caller gets its own instance.
			tabList.Add(aaAnimationDataType.LocationVertical_1, new aaLocationVerticalLinearControl());
			return tabList;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Designer components are released only on an explicit dispose.
				if (components != null)
				{
					components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaLocationVerticalPage));
			this.SuspendLayout();
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "aaLocationVerticalPage";
			this.ResumeLayout(false);

		}

		#endregion
	}
}
