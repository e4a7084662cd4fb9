namespace ElleLix.Historian.CloudConfigurator.ViewModels
{
    /// <summary>
    /// Class that handles the success screen.
    /// </summary>
    public class RegistrationScreenSuccessViewModel : BaseScreenViewModel
    {
    }
}
