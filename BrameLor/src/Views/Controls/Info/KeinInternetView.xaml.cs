/*
 * Content view whose tapped dialog button closes the flyout control holding it.
 */
using AppToolsV3.Views.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace BrameLor.Views.Controls.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KeinInternetView : ContentView
    {
        public KeinInternetView()
        {
            InitializeComponent();
        }

        private void DialogButton_Tapped(object sender, System.EventArgs e)
        {
            // Finds the FlyoutControl through GetParentOfType on this view and starts closing it.
            // The handler returns without awaiting the close.
            AppToolsV3.Helpers.Extensions.FlyoutExtensions.CloseAsync(this.GetParentOfType<AppToolsV3.Views.Controls.FlyoutControl>());
        }

    }
}
