/*
 * Configures Web API routing: attribute routes first, then a route choosing controller and action
 * from the URL.
 */
using System.Web.Http;

namespace SoldeVex.Mobile.API
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.MapHttpAttributeRoutes();
            config.Routes.MapHttpRoute("ActionApi", "api/{controller}/{action}");
        }
    }
}
