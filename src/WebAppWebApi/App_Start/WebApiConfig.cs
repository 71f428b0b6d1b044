using System.Web.Http;

namespace WebAppWebApi
{
    public static class WebApiConfig
    {
        /// <summary>
        /// Only JSON is offered, so a client that asks for XML still gets JSON.
        /// </summary>
        public static void Register(HttpConfiguration config)
        {
            // Web API configuration and services
            // Remove the XML formatter from support of XML, which by default takes precedence over the JSON formatter. 
            config.Formatters.Clear();

            // Add the JSON formatter.
            config.Formatters.Add(new System.Net.Http.Formatting.JsonMediaTypeFormatter());

            // Web API routes
            config.MapHttpAttributeRoutes();

            // Required for the [EnableCors] attribute on MyWebController to take effect.
            config.EnableCors();

            // Added after the attribute routes, so the api/v1 routes are matched first.
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
