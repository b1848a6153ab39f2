/*
 * Code-behind for a view whose layout is declared in XAML and compiled at build time; it adds no
 * logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AppToolsV3.Resources;

namespace BrameLor.Views.Controls.MeineOrte.SearchOrt
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OrtResultItem : ContentView
	{
		public OrtResultItem ()
		{
			// Builds the XAML-declared elements; the view stays empty unless this runs.
			InitializeComponent ();
		}
	}
}
