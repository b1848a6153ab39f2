/*
 * Closes the last flyout returned by GetFlyouts, treated as the top one. Reports whether no flyout
 * was left, RequestClose returned false, or the flyout closed.
 */
using System.Linq;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Pages.Interfaces;

namespace AppToolsV3.Helpers.Extensions
{
    public static class IFlyoutPageExtensions
    {
        public enum RequestCloseTopFlyoutResult
        {
            FlyoutClosed,
            FlyoutNotClosed,
            NoFlyoutLeft
        }

        public static RequestCloseTopFlyoutResult RequestCloseTopFlyout(this IFlyoutPage flyoutPage)
        {
            var flyout = flyoutPage.GetFlyouts().LastOrDefault();
            if (flyout == null)
                return RequestCloseTopFlyoutResult.NoFlyoutLeft;

            if (flyout.RequestClose() == false)
                return RequestCloseTopFlyoutResult.FlyoutNotClosed;

            return RequestCloseTopFlyoutResult.FlyoutClosed;
        }
    }
}
