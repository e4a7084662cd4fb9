using System.Windows.Controls;

namespace ElleLix.Visualization.CommonUI.Themes
{
    /// <summary>
    /// Interaction logic for PaletteControl.xaml.
    /// </summary>
    public partial class PaletteControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PaletteControl" /> class.
        /// </summary>
        public PaletteControl()
        {
            // This loads the XAML and must run before any named element is used.
            this.InitializeComponent();
        }
    }
}
