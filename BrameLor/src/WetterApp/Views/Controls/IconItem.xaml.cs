/*
 * Grid-based control whose content comes from its compiled XAML, loaded in the constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WetterApp.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IconItem : Grid
    {
        public IconItem()
        {
            InitializeComponent();
        }
    }
}
