/*
 * Chooses the expander template for MenuItemExpanderVm items and the plain menu item template for
 * any other item, null included.
 */
using Xamarin.Forms;

namespace BrameLor.Views.Controls.Menu
{
    public class MenuItemDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate MenuItemExpanderDataTemplate { get; set; }
        public DataTemplate MenuItemDataTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The type test also matches subclasses.
            if (item is MenuViewVm.MenuItemExpanderVm)
            {
                return MenuItemExpanderDataTemplate;
            }
            return MenuItemDataTemplate;
        }
    }
}
