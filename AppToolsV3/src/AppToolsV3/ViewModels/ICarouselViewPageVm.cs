/*
 * Carousel page view model that exposes its content as a typed Xamarin.Forms View.
 */
using Xamarin.Forms;

namespace AppToolsV3.ViewModels
{
    public interface ICarouselViewPageVm<T> : ICarouselViewPage
        where T : View
    {
        T Content { get; }
    }
}
