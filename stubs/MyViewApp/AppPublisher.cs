// Stand-in for the view application's configuration publisher: the names of the credentials the application is
// configured with, which are those of MyViewApp.Security.
namespace ElleLix.Client.AppConfigInt
{
    using ElleLix.Client.RuntimeData.Contracts;

    public class AppPublisher
    {
        public static AppPublisher Instance { get; } = new AppPublisher();

        public string[] GetGalaxyCredentialNameList()
        {
            return MyViewApp.Security.GetCredentialNames();
        }
    }
}
