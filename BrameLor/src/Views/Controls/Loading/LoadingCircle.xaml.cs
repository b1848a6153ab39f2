/*
 * A XAML content view that adds the device's bottom safe-area inset to its bottom margin, if one
 * is reported.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Loading
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoadingCircle : ContentView
	{
		public LoadingCircle ()
		{
			InitializeComponent ();
            var r = AppToolsV3.Services.SafeAreaService.Instance?.GetSafeAreaInsets();
            // With no service instance or no insets, the margin stays as set in XAML; for example,
            // a bottom margin of 10 with an inset of 34 becomes 44.
            if (r != null)
            {
                Margin = new Thickness(Margin.Left, Margin.Top, Margin.Right, Margin.Bottom + r.Value.Bottom);
            }
        }
	}
}
