/*
 * Marks a request that carries an API version as a string.
 */
namespace AppToolsV3.Api
{
    public interface IApiVersionRequest
    {
        string ApiVersion { get; set; }
    }
}
