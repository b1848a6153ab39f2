using AppToolsV3.Views.Controls.Dialogs;
using AppToolsV3.Views.Pages.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KeinZugriffAufStandortDialog
        : DialogFlyout
    {
        /// <summary>
        /// Explains that location access must be granted in the device settings.
        /// InitializeComponent loads the XAML buttons, and only the second one has a handler here,
        /// which opens the app's settings page.
        /// </summary>
        public KeinZugriffAufStandortDialog(IFlyoutPage flyoutPage)
            : base("Kein Zugriff auf Standort", flyoutPage)
            => InitializeComponent();

        // ==============================================================================
        // Event Handling
        // ==============================================================================

        private void DialogFlyout_SecondButtonTapped(object sender, System.EventArgs e)
            => AppInfo.ShowSettingsUI();
    }
}
