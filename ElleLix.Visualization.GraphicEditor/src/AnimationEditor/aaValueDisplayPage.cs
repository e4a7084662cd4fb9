using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;

namespace ElleLix.Visualization.AnimationEditor
{
   /// <summary>
   /// The ValueDisplayPage is a container object for all the management
   /// of the ValueDisplay SubEditors.
   /// </summary>
   [ToolboxItem(false)]
   public partial class aaValueDisplayPage : ElleLix.Visualization.AnimationEditor.aaAnimationPage
   {
      /// <summary>
      /// Constructor
      /// </summary>
      public aaValueDisplayPage()
      {
         InitializeComponent();
      }
      
      /// <summary>
      /// The tabs which should contained in the container.
      /// </summary>
      public override aaAnimationControlList GetSupportedTabs()
      {
         // Each value data type gets its own control, and Time maps to the time page. Every
         // call builds a new list with new control instances.
         aaAnimationControlList animationControls = new aaAnimationControlList();
         animationControls.Add(aaAnimationDataType.Undefined, new aaValueDisplayUndefinedControl());
         animationControls.Add(aaAnimationDataType.Discrete,  new aaValueDisplayDiscreteControl());  
         animationControls.Add(aaAnimationDataType.Analog,    new aaValueDisplayAnalogControl());
         animationControls.Add(aaAnimationDataType.String,    new aaValueDisplayStringControl());
         animationControls.Add(aaAnimationDataType.Time,      new aaValueDisplayTimeControl());
         animationControls.Add(aaAnimationDataType.Name,      new aaValueDisplayNameControl());
         return animationControls;
      }
   }
}
