/*
 * Returns the page the user is on. For a NavigationPage this is the top of its stack, or the
 * NavigationPage itself if the stack is empty; otherwise it is MainPage, or null when there is
 * none.
 */
using System.Linq;
using Xamarin.Forms;

namespace AppToolsV3.Helpers
{
	public static class PageHelper
    {
        public static Page GetCurrentlyActivePage()
        {
	        var mainPage = Application.Current.MainPage;
	        if (mainPage is NavigationPage navigationPage)
	        {
		        var navigationStack = navigationPage.Navigation.NavigationStack;

		        if (navigationStack.Count == 0)
			        return navigationPage;

		        return navigationStack.Last();
	        }
	        if (mainPage != null)
		        return mainPage;

	        return null;
        }
    }
}
