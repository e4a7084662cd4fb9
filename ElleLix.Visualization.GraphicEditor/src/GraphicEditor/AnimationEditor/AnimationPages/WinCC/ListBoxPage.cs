using System;
using System.ComponentModel;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
   #region aaAnimation TabPage class definition 
   /// <summary>
   /// Summary description for ListBoxPage.
   /// </summary>
   public class ListBoxPage : aaAnimationPage
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;

      public ListBoxPage()
      {
         InitializeComponent();
      }

      #region Member Functions 

      /// <summary>
      /// The list box page offers three tabs keyed by data type: static items, items from an array
      /// and items from an enumeration. Each call builds new control instances, so no tab state is
      /// shared between calls.
      /// </summary>
      public override ElleLix.Visualization.AnimationEditor.aaAnimationControlList GetSupportedTabs()
      {
         ElleLix.Visualization.AnimationEditor.aaAnimationControlList animList = new ElleLix.Visualization.AnimationEditor.aaAnimationControlList();

         // Add Static Tab.
         BaseStaticListControl staticConnectionTab = new BaseStaticListControl();
         animList.Add(aaAnimationDataType.Static, staticConnectionTab);

         // Add Array Tab.
         BaseArrayListControl arrayConnectionTab = new BaseArrayListControl();
         animList.Add(aaAnimationDataType.Array, arrayConnectionTab);

         // Add Enum Tab.
         BaseEnumListControl enumConnectionTab = new BaseEnumListControl();
         animList.Add(aaAnimationDataType.Enum, enumConnectionTab);

         return animList;
      }
      #endregion

      #region Windows Form Designer generated code

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListBoxPage));
         this.SuspendLayout();
         resources.ApplyResources(this, "$this");
         this.Name = "ListBoxPage";
         this.ResumeLayout(false);
      }
      #endregion
   }//end class ListBoxPage
   #endregion //aaAnimation tab page class definition
}//end namespace 
