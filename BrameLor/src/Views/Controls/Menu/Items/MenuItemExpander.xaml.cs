using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Menu.Items
{
    /// <summary>
    /// A menu row (Title, IconPath, TappedCommand like MenuItem) that shows its Content below
    /// while IsExpanded; the tap turns IsExpanded over.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuItemExpander : ContentView
    {
        public MenuItemExpander()
        {
            InitializeComponent();
        }
    }
}
