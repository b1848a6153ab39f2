/*
 * ServiceStack request DTO for a GET on /wetter_zeitplanung/ that returns a list of
 * wetter_Zeitplanung; the request itself carries no parameters.
 */
using AppToolsV3.Api;
using ServiceStack;
using System.Collections.Generic;

namespace BrameLor.Sync.Api.Requests
{

    /// <summary>
    /// Requests all schedules.
    /// </summary>
    [Route("/wetter_zeitplanung/", "GET", Summary = @"wetter_ZeitplanungAllRequest", Notes = @"Returns All wetter_Zeitplanung Items ")]
    public class wetter_ZeitplanungAllRequest : IReturn<List<wetter_Zeitplanung>>
    {
        public wetter_ZeitplanungAllRequest()
        {
        }
    }
}
