/*
 * Defines a resource dictionary whose entries come from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Resources.Xaml {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Resources : ResourceDictionary {
        public Resources() {
            // Without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
