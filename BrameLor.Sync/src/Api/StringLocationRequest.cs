/*
 * GET request resolving a location from the free-text search string s.
 */
using ServiceStack;

namespace BrameLor.Sync.Api
{
    [Route(" https://forecast.example/api/app-api.php", "GET")]
    public class StringLocationRequest 
        : IReturn<ResultDto>
    {
        public string s { get; set; }
    }
}
