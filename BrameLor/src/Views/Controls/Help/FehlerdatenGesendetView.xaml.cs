/*
 * Help view whose close button closes the flyout control that contains it.
 */
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Views.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Help
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FehlerdatenGesendetView : ContentView
    {
        public FehlerdatenGesendetView()
        {
            InitializeComponent();
        }

        private void ButtonClose_Clicked(object sender, System.EventArgs e)
        {
            // Looks up the enclosing FlyoutControl from this view and starts its close without
            // awaiting the returned task.
            this.GetParentOfType<AppToolsV3.Views.Controls.FlyoutControl>().CloseAsync();
        }
    }
}
