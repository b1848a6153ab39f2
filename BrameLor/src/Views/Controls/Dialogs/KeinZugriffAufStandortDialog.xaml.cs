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
        /// InitializeComponent loads the XAML buttons; the caller's PermissionHelper opens the app's
        /// settings page when the second one is chosen.
        /// </summary>
        public KeinZugriffAufStandortDialog(IFlyoutPage flyoutPage)
            : base("Kein Zugriff auf Standort", flyoutPage)
            => InitializeComponent();
    }
}
