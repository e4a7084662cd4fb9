/*
 * Alarm animation page with a single tab: each GetSupportedTabs call returns a new list pairing
 * the AlarmMessage data type with a fresh aaAlarmAnimationControl.
 */
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor
{
   public partial class aaAlarmPage : aaAnimationPage
   {
      public aaAlarmPage()
      {
         InitializeComponent();
      }

      public override aaAnimationControlList GetSupportedTabs()
      {
         aaAnimationControlList tabs = new aaAnimationControlList();

         tabs.Add(aaAnimationDataType.AlarmMessage, new aaAlarmAnimationControl());

         return tabs;
      }
   }
}
