/*
 * Picks a cell template by the item's runtime type, so place entries, the add entry and the done
 * entry can share one list. Any other item gets a fixed placeholder template.
 */
using Sharpnado.Presentation.Forms.RenderedViews;
using Xamarin.Forms;

namespace BrameLor.Views.Controls.MeineOrte
{
    public class OrtViewDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate OrtTemplate { get; set; }

        public DataTemplate AddOrtTemplate { get; set; }

        public DataTemplate DoneTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is OrtControlVm)
            {
                return OrtTemplate;
            }

            if (item is AddOrtControlVm)
            {
                return AddOrtTemplate;
            }

            if (item is DoneControlVm)
            {
                return DoneTemplate;
            }

            return EmptyTemplate;
        }

        /// <summary>
        /// The placeholder is a non-draggable cell holding an empty BoxView, created once for each
        /// selector instance.
        /// </summary>
        private DataTemplate EmptyTemplate { get; } = new DataTemplate(() =>
            new DraggableViewCell { IsDraggable = false, View = new BoxView() });
    }
}
