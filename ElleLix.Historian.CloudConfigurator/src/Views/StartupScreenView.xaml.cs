/*
 * Code-behind for the startup screen; it only loads its XAML layout and adds no behavior.
 */
namespace ElleLix.Historian.CloudConfigurator.Views
{
    using System.Windows.Controls;

    using ElleLix.Historian.CloudConfigurator.ViewModels;

    public partial class StartupScreenView : UserControl
    {
        public StartupScreenView()
        {
            this.InitializeComponent();
        }
    }
}
