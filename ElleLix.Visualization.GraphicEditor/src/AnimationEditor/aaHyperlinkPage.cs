using System.Windows.Forms;
using System.ComponentModel;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
   /// <summary>
   /// This class implements a page for editing hyper links
   /// </summary>
   public class aaHyperlinkPage : aaAnimationPage
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.Container components = null;

      /// <summary>
      /// Default constructor
      /// </summary>
      public aaHyperlinkPage()
      {
         // This call is required by the Windows.Forms Designer.
         InitializeComponent();
      }

      /// <summary>
      /// Returns an aaAnimationControlList that contains all of the
      /// animation controls that this page is meant to support.
      /// </summary>
      /// <returns></returns>
      public override aaAnimationControlList GetSupportedTabs()
      {                  
                    
         // A new list and a new control are built on every call, so each caller owns the returned
         // instance.
         aaAnimationControlList animationControlList = new aaAnimationControlList();
         // Hyperlinks are offered only for the string data type.
         animationControlList.Add(aaAnimationDataType.StringDataType, 
                                    new aaHyperlinkStringControl());
         return animationControlList;
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         // Only the designer container is disposed here. The rest is left to the base class.
         if (disposing)
         {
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
         this.components = new System.ComponentModel.Container();
      }
      #endregion
   }
}
