// Stand-in for the members of Microsoft.AspNet.WebApi.Cors (not served by NuGet here) that the project
// calls: EnableCorsAttribute and HttpConfiguration.EnableCors(). Once enabled, a message handler reads
// the attribute of the controller that the request is routed to: it answers a preflight with 200 and
// the allowed origin, methods and headers, and adds the allowed origin to the response of any other
// request that carries an Origin header.
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Cors;

namespace System.Web.Http.Cors
{
    /// <summary>
    /// This stub reads the attribute only from controller classes; the library also honours it on
    /// actions.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class EnableCorsAttribute : Attribute
    {
        public EnableCorsAttribute(string origins, string headers, string methods)
        {
            Origins = origins;
            Headers = headers;
            Methods = methods;
        }

        public string Origins { get; private set; }
        public string Headers { get; private set; }
        public string Methods { get; private set; }

        /// <summary>
        /// The Access-Control-Allow-Origin value for the origin, or null when it isn't allowed.
        /// </summary>
        public string AllowOrigin(string origin)
        {
            if (Origins == "*")
            {
                return "*";
            }
            return Origins.Split(',').Select(o => o.Trim()).Contains(origin) ? origin : null;
        }
    }

    internal class CorsMessageHandler : DelegatingHandler
    {
        private readonly HttpConfiguration _config;

        public CorsMessageHandler(HttpConfiguration config)
        {
            _config = config;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (!request.Headers.Contains("Origin"))
            {
                return await base.SendAsync(request, cancellationToken);
            }

            string origin = request.Headers.GetValues("Origin").First();
            EnableCorsAttribute policy = _config.Services.GetHttpControllerSelector().SelectController(request)
                                                .GetCustomAttributes<EnableCorsAttribute>().FirstOrDefault();
            string allowOrigin = policy == null ? null : policy.AllowOrigin(origin);
            if (allowOrigin == null)
            {
                return await base.SendAsync(request, cancellationToken);
            }

            HttpResponseMessage response;
            if (request.Method == HttpMethod.Options && request.Headers.Contains("Access-Control-Request-Method"))
            {
                response = request.CreateResponse(HttpStatusCode.OK);
                response.Headers.Add("Access-Control-Allow-Methods", policy.Methods);
                response.Headers.Add("Access-Control-Allow-Headers", policy.Headers);
            }
            else
            {
                response = await base.SendAsync(request, cancellationToken);
            }
            response.Headers.Add("Access-Control-Allow-Origin", allowOrigin);
            return response;
        }
    }
}

namespace System.Web.Http
{
    public static class CorsHttpConfigurationExtensions
    {
        public static void EnableCors(this HttpConfiguration httpConfiguration)
        {
            httpConfiguration.MessageHandlers.Add(new CorsMessageHandler(httpConfiguration));
        }
    }
}
