using System;
using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix;
using ElleLix.Configuration;
using ElleLix.Visualization.GraphicLibrary.CommonControls;
using ElleLix.Visualization.AnimationEditor;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
    public class DateTimePickerPage : aaAnimationPage
    {
        #region Component Designer generated code

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public DateTimePickerPage()
    {
      // Required for Designer support
      InitializeComponent();
    }

      /// <summary>
      /// Offers one tab, for the DateTime data type. A new DateTimePickerControl is created on each
      /// call.
      /// </summary>
      public override aaAnimationControlList GetSupportedTabs()
      {
          aaAnimationControlList list = new aaAnimationControlList();
          list.Add(aaAnimationDataType.DateTime, new DateTimePickerControl() );          
          return list;
      }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is created in InitializeComponent, so it is normally non-null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generate code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
        #endregion
    }
}
