using System;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
	/// <summary>
	/// Animation Editor page for the Show Symbol Animation
	/// </summary>
	public class aaShowSymbolPage : aaAnimationPage
	{
		#region Constructors

		/// <summary>
		/// Constructor for the show symbol page
		/// </summary>
		public aaShowSymbolPage()
			: base()
		{
			InitializeComponent();
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// This function returns list of animation configuration controls
		/// contiaining a text box as indicated by it's parameter type
		/// </summary>
		public override aaAnimationControlList GetSupportedTabs()
		{
			aaAnimationControlList animationControlList = new aaAnimationControlList();
			// A single tab, keyed by the String data type, holds the symbol editor control; the
			// page offers no other tab.
			animationControlList.Add(aaAnimationDataType.String, new aaShowSymbolControl());
			return animationControlList;
		}

		#endregion

		#region Private member variables

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			// The container is released only on an explicit dispose; a call from the finalizer
			// must not touch other managed objects.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaShowSymbolPage));
			this.SuspendLayout();
			// 
			// aaShowSymbolPage
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "aaShowSymbolPage";
			this.ResumeLayout(false);

		}
		#endregion

	}
}
