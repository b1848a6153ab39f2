/*
 * Code-behind for a Xamarin.Forms content view whose XAML markup is compiled rather than parsed at
 * runtime.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Intro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResultItemView : ContentView
    {
        public ResultItemView()
        {
            // Loads the compiled XAML; without this call the view has no child elements.
            InitializeComponent();
        }
    }
}
