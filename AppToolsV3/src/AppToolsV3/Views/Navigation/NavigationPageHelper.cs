using Xamarin.Forms;

namespace AppToolsV3.Views.Navigation
{
    public static class NavigationPageHelper
    {
        /// <summary>
        /// The navigation page that hosts the app's pages, with the given page as root.
        /// </summary>
        public static NavigationPage GetPlattformNavigationPage(Page page)
        {
            return new NavigationPage(page);
        }
    }
}
