/*
 * Describes a GET request carrying latitude, longitude and elevation as strings, answered with a
 * ResultDto.
 */
using ServiceStack;

namespace BrameLor.Sync.Api
{
    [Route(" https://forecast.example/api/app-api.php", "GET")]
    public class GeoLocationRequest 
        : IReturn<ResultDto>
    {
        public string lat { get; set; }
        public string lon { get; set; }
        public string elev { get; set; }
    }
}
