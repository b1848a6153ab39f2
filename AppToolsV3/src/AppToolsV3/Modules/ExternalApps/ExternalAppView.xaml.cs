/*
 * Code-behind for a Xamarin.Forms view whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace AppToolsV3.Modules.ExternalApps
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExternalAppView : ContentView
    {

        public ExternalAppView()
		{
			// Builds the controls declared in XAML; without this call the view stays empty.
			InitializeComponent();
		}
    }
}
