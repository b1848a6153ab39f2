// Stand-in for Forms9Patch.ImageSource (Forms9Patch package): image sources from embedded resources.
using System.Reflection;

namespace Forms9Patch
{
    public static class ImageSource
    {
        public static Xamarin.Forms.ImageSource FromResource(string resourceId, Assembly assembly)
        {
            return Xamarin.Forms.ImageSource.FromResource(resourceId, assembly ?? EmbeddedResourceExtensions.FindAssemblyForResource(resourceId));
        }
    }
}
