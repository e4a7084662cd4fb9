using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
	/// <summary>
	/// Summary description for aaHorizontalPercentFillPage.
	/// </summary>
	public class aaHorizontalPercentFillPage : aaAnimationPage
	{
      private System.ComponentModel.IContainer components;

      public aaHorizontalPercentFillPage()
      {
         // This call is required by the Windows.Forms Designer.
         InitializeComponent();
      }

      /// <summary>
      /// Offers a single tab, the horizontal percent-fill control, for Float data only. Each call
      /// builds a new control instance.
      /// </summary>
      public override ElleLix.Visualization.AnimationEditor.aaAnimationControlList GetSupportedTabs()
      {
         aaAnimationControlList tabs = new aaAnimationControlList();
         aaHorizontalPercentFillLinearControl horizontalPercentFillLinearControl = new aaHorizontalPercentFillLinearControl();
         tabs.Add(aaAnimationDataType.Float, horizontalPercentFillLinearControl);

         return tabs;
      }

      #region Component Designer generated code
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if( disposing )
         {
            if (components != null) 
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }
      #endregion

      #region Component Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaHorizontalPercentFillPage));
          this.SuspendLayout();
          // 
          // $this
          // 
          resources.ApplyResources(this, "$this");
          this.Name = "aaHorizontalPercentFillPage";
          this.ResumeLayout(false);

      }
       #endregion
    }
}
