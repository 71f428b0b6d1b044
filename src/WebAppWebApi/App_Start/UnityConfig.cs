using System.Web.Http;
using Unity;
using Unity.WebApi;

using WebAppWebApi.Models;

namespace WebAppWebApi
{
    /// <summary>
    /// Specifies the Unity configuration for the main container.
    /// </summary>
    public static class UnityConfig
    {
        public static void RegisterComponents()
        {
			var container = new UnityContainer();

            // register all your components with the container here
            // it is NOT necessary to register your controllers
            container.RegisterType<IConnection, Connection>();
            // Both interfaces resolve to DaoCredit. Unity's default transient lifetime gives each
            // resolve a new DaoCredit and Connection.
            container.RegisterType<IDao<Credit>, DaoCredit>();
            container.RegisterType<IDaoCredit, DaoCredit>();

            // Web API controllers get their constructor arguments from this container.
            GlobalConfiguration.Configuration.DependencyResolver = new UnityDependencyResolver(container);
        }
    }
}
