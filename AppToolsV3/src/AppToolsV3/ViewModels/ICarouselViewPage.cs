namespace AppToolsV3.ViewModels
{
    /// <summary>
    /// A page of a carousel.
    /// </summary>
    public interface ICarouselViewPage
    {
    }
}
