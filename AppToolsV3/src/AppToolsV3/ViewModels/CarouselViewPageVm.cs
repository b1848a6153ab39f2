using AppToolsV3.Views;
using Xamarin.Forms;

namespace AppToolsV3.ViewModels
{
    /// <summary>
    /// View model of a carousel page; creates its view on first use, with itself as binding
    /// context.
    /// </summary>
    public abstract class CarouselViewPageVm<T> : ViewModelBase, ICarouselViewPageVm<T>
        where T : View, new()
    {
        T _content;

        public T Content => _content ?? (_content = new T { BindingContext = this });
    }
}
