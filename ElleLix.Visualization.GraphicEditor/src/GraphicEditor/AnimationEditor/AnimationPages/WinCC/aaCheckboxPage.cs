/*
 * Provides the checkbox animation page, which has a single tab keyed as Boolean data.
 */
using System;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;


namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
    public partial class aaCheckboxPage : aaAnimationPage
    {
        public aaCheckboxPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates a new aaCheckboxControl on each call, so every list returned gets its own
        /// control.
        /// </summary>
        public override aaAnimationControlList GetSupportedTabs()
        {
            aaAnimationControlList controlList = new aaAnimationControlList();

            aaCheckboxControl booleanControl = new aaCheckboxControl();
            controlList.Add(aaAnimationDataType.Boolean, booleanControl);
            
            return controlList;
        }
    }
}
