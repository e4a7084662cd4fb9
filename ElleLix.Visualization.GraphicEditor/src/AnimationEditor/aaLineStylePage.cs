using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
	public class  aaLineStylePage : aaAnimationPage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public aaLineStylePage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		/// <summary>
		/// Each call builds new control instances, so the tabs returned by one call are never
		/// shared with another.
		/// </summary>
		public override aaAnimationControlList GetSupportedTabs()
		{
			aaAnimationControlList list = new aaAnimationControlList();

			// Note the ordering here has significance!  Any specific
			// animation control needs to be added first...

			list.Add( aaAnimationDataType.Undefined, new aaLineStyleUndefinedControl() );
			list.Add( aaAnimationDataType.Binary, new aaLineStyleBinaryControl() );
			// The truth table entry goes last, after the Undefined and Binary controls. The fill
			// and text style pages use the same order.
			list.Add( aaAnimationDataType.TruthTable , new aaLineStyleTruthTableControl() );

			return( list );
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// aaLineStylePage
			// 

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "aaLineStylePage";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
