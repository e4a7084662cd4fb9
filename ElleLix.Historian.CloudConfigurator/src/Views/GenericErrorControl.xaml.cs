/*
 * Code-behind for the error panel; it only builds its XAML-defined layout.
 */
namespace ElleLix.Historian.CloudConfigurator.Views
{
    using System.Windows.Controls;

    public partial class GenericErrorControl : StackPanel
    {
        public GenericErrorControl()
        {
            this.InitializeComponent();
        }
    }
}
