/*
 * Xamarin.Forms page whose content is defined by its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SplashPage : ContentPage
	{
		public SplashPage()
		{
			// Builds the XAML content; named elements exist only after this call.
			InitializeComponent();
		}
	}
}
