// Stand-in for Xamarin.Essentials (the device): AppInfo. The app's version is the version of
// the app's head (the entry assembly, when it is a Xamarin.Forms app), else of the app library
// that asks; the app's settings screen is printed as "[device] settings".
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        public static Version Version
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => AppAssembly(Assembly.GetCallingAssembly()).GetName().Version;
        }

        public static string VersionString
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => AppAssembly(Assembly.GetCallingAssembly()).GetName().Version.ToString();
        }

        public static void ShowSettingsUI() => StandinDevice.Print("settings");

        // A test host or tool as entry assembly is not the app: then the calling assembly is.
        static Assembly AppAssembly(Assembly calling)
        {
            var entry = Assembly.GetEntryAssembly();
            return entry != null && entry.GetReferencedAssemblies().Any(a => a.Name == "Xamarin.Forms.Core") ? entry : calling;
        }
    }
}
