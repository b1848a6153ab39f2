/*
 * BoxView-based control whose look comes from its compiled XAML, loaded in the constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WetterApp.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Separator : BoxView
    {
        public Separator()
        {
            InitializeComponent();
        }
    }
}
