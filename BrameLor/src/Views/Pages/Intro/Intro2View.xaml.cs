/*
 * Loads a content view from its XAML and pads it by safe-area insets from a shared service when
 * they are available.
 */
using AppToolsV3.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Pages.Intro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Intro2View : ContentView
    {
        public Intro2View()
        {
            InitializeComponent();
            
            var safeArea = SafeAreaService.Instance?.GetSafeAreaInsets();
            // A missing service instance or a null inset result leaves the padding at its default.
            if (safeArea != null)
            {
                this.Padding = safeArea.Value;
            }
        }
    }
}
