/*
 * Displays a view bound to a view model built from this view and a flyout page, and closes the
 * containing flyout when the close button is clicked.
 */
using System;

using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Extensions;
using AppToolsV3.Views.Pages.Interfaces;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.MeineOrte
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeineOrteControl : ContentView
    {
        public MeineOrteControl(IFlyoutPage flyoutPage)
        {
            this.InitializeComponent();

            // The view model receives both this view and the flyout page.
            this.BindingContext = new MeineOrteControlVm(this, flyoutPage);
        }

        void BtnClose_Clicked(object sender, EventArgs e)
        {
            // Looks up the FlyoutControl that contains this view and closes it.
            this.GetParentOfType<FlyoutControl>().CloseAsync();
        }
    }
}
