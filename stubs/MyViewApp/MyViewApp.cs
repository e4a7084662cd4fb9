// Stand-in for the view application runtime's MyViewApp object: the running application's navigation and security.
namespace ElleLix.Client.RuntimeData.Contracts
{
    public static class MyViewApp
    {
        public static ViewAppNavigation Navigation { get; } = new ViewAppNavigation();

        public static ViewAppSecurity Security { get; } = new ViewAppSecurity();
    }
}
