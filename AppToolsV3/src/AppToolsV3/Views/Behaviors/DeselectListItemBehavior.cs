using Xamarin.Forms;

namespace AppToolsV3.Views.Behaviors
{
    /// <summary>
    /// Clears a ListView's selection right after an item is selected, so that tapping the same
    /// item again selects it again and no row stays highlighted.
    /// </summary>
    public class DeselectListItemBehavior : Behavior<ListView>
    {
        protected override void OnAttachedTo(ListView listView)
        {
            base.OnAttachedTo(listView);
            listView.ItemSelected += ListView_ItemSelected;
        }

        protected override void OnDetachingFrom(ListView listView)
        {
            listView.ItemSelected -= ListView_ItemSelected;
            base.OnDetachingFrom(listView);
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem != null)
                ((ListView)sender).SelectedItem = null;
        }
    }
}
