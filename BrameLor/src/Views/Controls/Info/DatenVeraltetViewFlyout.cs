using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Pages.Interfaces;
using Xamarin.Forms;

namespace BrameLor.Views.Controls.Info
{
    /// <summary>
    /// Flyout that holds a DatenVeraltetView, telling the user the shown weather data is out
    /// of date.
    /// </summary>
    public class DatenVeraltetViewFlyout : FlyoutControl
    {
        public DatenVeraltetViewFlyout(IFlyoutPage flyoutPage) : base("Daten veraltet Info", flyoutPage)
        {
            // Set before InnerContent so the panel slides in from the bottom.
            Direction = Directions.Bottom;
            InnerContent = new DatenVeraltetView();
        }
    }
}
