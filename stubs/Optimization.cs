// Stand-in for the members of System.Web.Optimization (package Microsoft.AspNet.Web.Optimization,
// not served by NuGet here) that App_Start/BundleConfig.cs calls. It keeps each bundle and its paths;
// nothing in the project renders bundles, so nothing serves them.
using System.Collections.Generic;

namespace System.Web.Optimization
{
    public class Bundle
    {
        public Bundle(string virtualPath)
        {
            Path = virtualPath;
        }

        public string Path { get; private set; }
        public List<string> Paths { get; } = new List<string>();

        public Bundle Include(params string[] virtualPaths)
        {
            Paths.AddRange(virtualPaths);
            return this;
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath)
        {
        }
    }

    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath)
        {
        }
    }

    public class BundleCollection : List<Bundle>
    {
    }

    public static class BundleTable
    {
        public static BundleCollection Bundles { get; } = new BundleCollection();
    }
}
