using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
	public class aaFillStylePage : aaAnimationPage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public aaFillStylePage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}


		/// <summary>
		/// Every call constructs new Undefined, Binary and TruthTable controls, so the returned
		/// lists share no instances.
		/// </summary>
		public override aaAnimationControlList GetSupportedTabs()
		{
			aaAnimationControlList list = new aaAnimationControlList();

			// Note the ordering here has significance!  Any specific
			// animation control needs to be added first...

			list.Add( aaAnimationDataType.Undefined, new aaFillStyleUndefinedControl()  );
			list.Add( aaAnimationDataType.Binary, new aaFillStyleBinaryControl()  );
			// TruthTable stays the last entry, matching the line and text style pages.
			list.Add( aaAnimationDataType.TruthTable , new aaFillStyleTruthTableControl()  );

			return( list );
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit Dispose, never during finalization.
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
			// aaFillStylePage
			// 

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "aaFillStylePage";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
