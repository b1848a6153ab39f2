/*
 * Search bar view that pads itself from the device safe-area insets and clears its entry when the
 * clear button is clicked.
 */
using System;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#nullable disable
namespace BrameLor.Views.Pages.Intro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchView : ContentView
    {
        public SearchView()
        {
            this.InitializeComponent();
            // If no SafeAreaService instance exists or it returns no insets, the view keeps its
            // default padding.
            Thickness? safeAreaInsets = SafeAreaService.Instance?.GetSafeAreaInsets();
            if (!safeAreaInsets.HasValue)
                return;
            this.Padding = safeAreaInsets.Value.Top();
        }

        private void BtnClear_Clicked(object sender, EventArgs e)
        {
            this.Entry.Text = "";
            // Refocuses the entry so the user can type a new search straight away.
            this.Entry.Focus();
        }
    }
}
