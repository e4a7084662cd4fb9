/*
 * Holds the startup screen's next-screen command, which callers assign; it adds no other state.
 */
namespace ElleLix.Historian.CloudConfigurator.ViewModels
{
    using System.Windows.Input;

    using ElleLix.Historian.CloudConfigurator.Commands;

    public class StartupScreenViewModel : BaseScreenViewModel
    {
        public ICommand GoToNextScreenCommand { get; set; }
    }
}
