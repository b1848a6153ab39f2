using AppToolsV3.Services;
using Xamarin.Forms;

namespace AppToolsV3.Droid.Services
{
    public class SafeAreaService : ISafeAreaService
    {
        /// <summary>
        /// Android lays the page out below the status bar and above the navigation bar, so no
        /// extra insets are needed.
        /// </summary>
        public Thickness GetSafeAreaInsets() => new Thickness(0);
    }
}
