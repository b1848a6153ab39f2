/*
 * Marks a request that carries a numeric version and an IdBetrieb value.
 */
namespace AppToolsV3.Api
{
    public interface IVersionRequest
    {
        long Version { get; set; }
        int IdBetrieb { get; set; }
    }
}
