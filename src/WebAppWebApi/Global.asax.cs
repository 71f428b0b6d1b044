/*
 * Runs the startup registrations once when the application starts: the Unity resolver, the Web API
 * configuration, MVC filters and routes, and bundles.
 */
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace WebAppWebApi
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            // Installs the dependency resolver before the Web API configuration is finalized.
            UnityConfig.RegisterComponents();
            GlobalConfiguration.Configure(WebApiConfig.Register);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            BundleConfig.RegisterBundles(System.Web.Optimization.BundleTable.Bundles);
        }
    }
}
