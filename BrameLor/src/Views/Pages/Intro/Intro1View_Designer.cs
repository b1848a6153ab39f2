/*
 * Builds the first intro view from its compiled XAML, then pads it by the safe-area insets when
 * the shared service supplies them.
 */
namespace BrameLor.Views.Pages.Intro {
    using AppToolsV3.Services;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class Intro1View : global::Xamarin.Forms.ContentView {
        
        public Intro1View() {
            InitializeComponent();
            // If there is no service instance, this is null and the view keeps its default
            // padding.
            var insets = SafeAreaService.Instance?.GetSafeAreaInsets();
            if (insets.HasValue)
                this.Padding = insets.Value;
        }
    }
}
