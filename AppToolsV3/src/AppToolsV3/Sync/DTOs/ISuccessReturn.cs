using ServiceStack;

namespace AppToolsV3.Sync.DTOs
{
    /// <summary>
    /// A request whose answer only tells success (a 2xx status, or a true/false body), e.g. the
    /// delete requests of the sync.
    /// </summary>
    public interface ISuccessReturn : IReturn
    {
    }
}
