/*
 * Provides the combo box animation page, offering one tab for each list source: static, array and
 * enum. GetSupportedTabs keys each tab control by its aaAnimationDataType.
 */
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;


namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
    public partial class ComboBoxPage : aaAnimationPage
    {
        public ComboBoxPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds new control instances on every call, so no tab state is carried over between
        /// calls.
        /// </summary>
        public override aaAnimationControlList GetSupportedTabs()
        {
            aaAnimationControlList controlList = new aaAnimationControlList();
            ComboStaticControl staticControl = new ComboStaticControl();
            controlList.Add(aaAnimationDataType.ListStatic, staticControl);
            ComboArrayControl arrayControl = new ComboArrayControl();
            controlList.Add(aaAnimationDataType.ListArray, arrayControl);
            ComboEnumControl enumControl = new ComboEnumControl();
            controlList.Add(aaAnimationDataType.ListEnum, enumControl);
            return controlList;
        }
    }
}
