using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
	public class  aaTextStylePage : aaAnimationPage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public aaTextStylePage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		/// <summary>
		/// Returns a fresh list with new controls on every call; nothing is cached between calls.
		/// </summary>
		public override aaAnimationControlList GetSupportedTabs()
		{
			aaAnimationControlList list = new aaAnimationControlList();

			// Note the ordering here has significance!  Any specific
			// animation control needs to be added first...

			list.Add( aaAnimationDataType.Undefined, new aaTextStyleUndefinedControl() );
			list.Add( aaAnimationDataType.Binary, new aaTextStyleBinaryControl() );
			// Uses the same three data types in the same order as the fill and line style pages.
			// Keep them aligned when adding a type.
			list.Add( aaAnimationDataType.TruthTable, new aaTextStyleTruthTableControl() );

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
			// aaTextStylePage
			// 

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "aaTextStylePage";
			this.Size = new System.Drawing.Size(611, 402);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
