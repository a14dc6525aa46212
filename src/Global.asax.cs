/*
 * Sets up ASP.NET routing when the application starts. Areas are registered first, then a default
 * controller/action/id route is added, with .axd handler requests left out.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace ulbempworkplan
{
    public class MvcApplication : System.Web.HttpApplication
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Keeps .axd handler requests out of MVC routing.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                "Default",
                "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional }
            );
        }

        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();

            RegisterRoutes(RouteTable.Routes);
        }
    }
}
