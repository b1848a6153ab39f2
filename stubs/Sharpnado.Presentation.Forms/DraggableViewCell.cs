// Stand-in for Sharpnado.Presentation.Forms.RenderedViews.DraggableViewCell (package Sharpnado.Presentation.Forms):
// a ViewCell whose item can or cannot be moved by drag and drop in a HorizontalListView.
using Xamarin.Forms;

namespace Sharpnado.Presentation.Forms.RenderedViews
{
    public class DraggableViewCell : ViewCell
    {
        public static readonly BindableProperty IsDraggableProperty =
            BindableProperty.Create(nameof(IsDraggable), typeof(bool), typeof(DraggableViewCell), true);

        public bool IsDraggable
        {
            get => (bool)GetValue(IsDraggableProperty);
            set => SetValue(IsDraggableProperty, value);
        }
    }
}
