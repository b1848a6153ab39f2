namespace AppToolsV3.Views.Interfaces
{
    /// <summary>
    /// Marks a view whose removal from the visual tree disposes the elements registered below it
    /// (ElementExtensions.RegisterElementForDispose).
    /// </summary>
    public interface IDisposableView
    {
    }
}
