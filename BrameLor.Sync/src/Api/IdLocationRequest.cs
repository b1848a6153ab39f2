/*
 * GET request that looks up a location by its numeric id i.
 */
using ServiceStack;

namespace BrameLor.Sync.Api
{
    [Route(" https://forecast.example/api/app-api.php", "GET")]
    public class IdLocationRequest 
        : IReturn<ResultDto>
    {
        public int i { get; set; }
    }
}
