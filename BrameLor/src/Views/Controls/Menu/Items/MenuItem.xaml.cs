/*
 * Code-behind for a Xamarin.Forms view whose layout is declared in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Menu.Items
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuItem : ContentView
    {
        public MenuItem()
        {
            // Loads the XAML-declared children; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
