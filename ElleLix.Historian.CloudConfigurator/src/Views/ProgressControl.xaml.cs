/*
 * Code-behind for the progress panel, which only loads its XAML layout.
 */
using System.Windows.Controls;

namespace ElleLix.Historian.CloudConfigurator.Views
{
    public partial class ProgressControl : StackPanel
    {
        public ProgressControl()
        {
            this.InitializeComponent();
        }
    }
}
