/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.MeineOrte
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DoneControl : ContentView 
	{
		public DoneControl ()
		{
			InitializeComponent ();
		}
    }
}
