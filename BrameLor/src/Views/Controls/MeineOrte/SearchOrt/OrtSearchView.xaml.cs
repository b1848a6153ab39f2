/*
 * Search view inside a flyout: its buttons clear the entry or close the flyout, and the entry gets
 * focus once the enclosing flyout first expands.
 */
using System;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.MeineOrte.SearchOrt
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class OrtSearchView : ContentView
  {
    public OrtSearchView()
    {
      InitializeComponent();
      FocusEntryWhenFlyoutVisible();
    }

    private void BtnClear_Clicked(object sender, EventArgs e)
    {
      Entry.Text = "";
      Entry.Focus();
    }

    private void BtnClose_Clicked(object sender, EventArgs e)
    {
      this.GetParentOfType<FlyoutControl>().CloseAsync();
    }

    private void FocusEntryWhenFlyoutVisible()
    {
      this.ExecuteOnParentElementOfTypeWhenAvailable((FlyoutControl flyout) =>
      {
        flyout.ExpandedChanged += Flyout_ExpandedChanged;

        void Flyout_ExpandedChanged(object sender, bool isExpanded)
        {
          // A collapse is ignored, and the handler stays subscribed until an expansion arrives.
          if (!isExpanded)
            return;
          // Unsubscribes after the first expansion, so later openings don't refocus the entry.
          flyout.ExpandedChanged -= Flyout_ExpandedChanged;
          Entry.Focus();
        }
      });
    }
  }
}
