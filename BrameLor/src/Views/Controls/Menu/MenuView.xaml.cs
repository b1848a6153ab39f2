/*
 * Builds the menu control from compiled XAML, then binds it to a view model created for each
 * instance.
 */
using AppToolsV3.Views.Controls;
using BrameLor.Views.Controls.Common;
using BrameLor.Views.Controls.Menu.Items;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuView : ContentView
    {
        #region Constructors

        public MenuView()
        {
            InitializeComponent();
            // The view model is handed this view itself, so it can reach the control directly as
            // well as through bindings.
            BindingContext = new MenuViewVm(this);
        }

        #endregion
    }
}
