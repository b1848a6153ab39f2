using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Common
{
    /// <summary>
    /// Full-screen splash with the logo; the pages fade it out once they are ready.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SplashView : ContentView
    {
        public SplashView()
        {
            InitializeComponent();
        }
    }
}
