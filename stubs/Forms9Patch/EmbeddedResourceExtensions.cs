// Stand-in for Forms9Patch.EmbeddedResourceExtensions (Forms9Patch package): finds the loaded assembly
// that embeds a resource id.
using System;
using System.Linq;
using System.Reflection;

namespace Forms9Patch
{
    public static class EmbeddedResourceExtensions
    {
        public static Assembly FindAssemblyForResource(string resourceId, Assembly assembly = null)
        {
            if (string.IsNullOrEmpty(resourceId))
                return null;
            if (assembly != null && !assembly.IsDynamic && assembly.GetManifestResourceNames().Contains(resourceId))
                return assembly;
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic)
                .FirstOrDefault(a => a.GetManifestResourceNames().Contains(resourceId));
        }
    }
}
