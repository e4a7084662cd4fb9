namespace ElleLix.Historian.CloudConfigurator
{
    using System.Windows;

    /// <summary>
    /// The wizard's window: shows the screen that <see cref="ViewModels.MainWindowViewModel.CurrentViewModel"/> holds.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            this.InitializeComponent();
        }
    }
}
