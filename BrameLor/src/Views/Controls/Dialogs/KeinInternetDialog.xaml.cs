/*
 * Dialog flyout whose controls are declared in its XAML. The constructor hands the string "Kein
 * Internet" and the given flyout page to the DialogFlyout base.
 */
using AppToolsV3.Views.Controls.Dialogs;
using AppToolsV3.Views.Pages.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KeinInternetDialog : DialogFlyout
    {
        public KeinInternetDialog(IFlyoutPage flyoutPage) : base("Kein Internet", flyoutPage)
        {
            InitializeComponent();
        }
    }
}
