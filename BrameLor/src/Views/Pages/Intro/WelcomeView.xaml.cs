/*
 * Loads the compiled XAML view, then pads it by the safe-area insets whenever the shared service
 * supplies them.
 */
using AppToolsV3.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Pages.Intro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomeView : ContentView
    {
        public WelcomeView()
        {
            InitializeComponent();

            var safeArea = SafeAreaService.Instance?.GetSafeAreaInsets();
            // A missing service instance or null insets leave the default padding unchanged.
            if (safeArea != null)
            {
                Padding = safeArea.Value;
            }
        }
    }
}
