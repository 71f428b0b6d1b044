// Stand-in for UnityDependencyResolver of the package Unity.WebAPI, which NuGet does not serve here.
// It hands every Web API resolution on to the Unity container (Unity 5.11.10, the real package).
using System;
using System.Collections.Generic;
using System.Web.Http.Dependencies;

namespace Unity.WebApi
{
    /// <summary>
    /// Web API dependency resolver over a Unity container.
    /// </summary>
    public class UnityDependencyResolver : IDependencyResolver
    {
        private readonly IUnityContainer _container;

        public UnityDependencyResolver(IUnityContainer container)
        {
            _container = container;
        }

        #region IDependencyResolver implementation
        public object GetService(Type serviceType)
        {
            try
            {
                return _container.Resolve(serviceType);
            }
            catch (ResolutionFailedException)
            {
                // Web API expects null for a type that the container can't resolve.
                return null;
            }
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            try
            {
                return _container.ResolveAll(serviceType);
            }
            catch (ResolutionFailedException)
            {
                return new List<object>();
            }
        }

        //Web API disposes the scope when the request ends.
        public IDependencyScope BeginScope()
        {
            return new UnityDependencyResolver(_container.CreateChildContainer());
        }

        public void Dispose()
        {
            _container.Dispose();
        }
        #endregion
    }
}
