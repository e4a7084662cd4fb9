using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary.CommonControls;
using ElleLix.Visualization.AnimationEditor;
using System.ComponentModel;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor.ColorPicker;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
   /// <summary>
   /// The calendar animation page
   /// </summary>
   public class aaCalendarPage : aaAnimationPage
   {
      private IContainer components = null;

      /// <summary>
      /// Constructor
      /// </summary>
      public aaCalendarPage()
      {
         // This call is required by the Windows Form Designer.
         InitializeComponent();
      }

      /// <summary>
      /// Retrieve the supported tabs of this selection page
      /// </summary>
      public override aaAnimationControlList GetSupportedTabs()
      {
         aaAnimationControlList supported = new aaAnimationControlList();
         // Calendar data has exactly one tab. A new control is built on every call, so each
         // returned list holds its own separate page.
         supported.Add( aaAnimationDataType.Calendar,  new aaCalendarAnimationControl() );

         return supported;
      }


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
         
         // Base disposal runs after this page's own components are released.
         base.Dispose( disposing );
      }


      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaCalendarPage));
          this.SuspendLayout();
          // 
          // aaCalendarPage
          // 
          resources.ApplyResources(this, "$this");
          this.Name = "aaCalendarPage";
          this.ResumeLayout(false);
      }

      #endregion
   }
}
