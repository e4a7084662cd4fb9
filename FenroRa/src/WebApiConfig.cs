/*
 * Registers attribute routes first, then a route made of the controller name alone, so GET
 * /ProbeHealth reaches ProbeHealthController by its GET verb.
 */
using System.Web.Http;

namespace FenroRa
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Attribute routing here
            config.MapHttpAttributeRoutes();

            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "{controller}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
