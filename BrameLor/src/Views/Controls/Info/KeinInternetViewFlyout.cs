/*
 * Wraps a KeinInternetView in a flyout control that opens from the bottom and is bound to the
 * given flyout page.
 */
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Pages.Interfaces;

namespace BrameLor.Views.Controls.Info
{
    public class KeinInternetViewFlyout : FlyoutControl
    {
        public KeinInternetViewFlyout(IFlyoutPage flyoutPage) : base("Kein Internet Info", flyoutPage)
        {
            Direction = Directions.Bottom;
            // Each flyout instance creates its own new view rather than sharing one.
            InnerContent = new KeinInternetView();
        }
    }
}
