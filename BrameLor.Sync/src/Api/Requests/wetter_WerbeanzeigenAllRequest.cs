/*
 * ServiceStack request DTO for a GET on /wetter_werbeanzeigen/ whose reply is a list of
 * wetter_Werbeanzeigen; it carries no parameters.
 */
using AppToolsV3.Api;
using ServiceStack;
using System.Collections.Generic;

namespace BrameLor.Sync.Api.Requests;

/// <summary>
/// Requests all advertisements.
/// </summary>
[Route("/wetter_werbeanzeigen/", "GET", Summary = @"wetter_WerbeanzeigenAllRequest",
           Notes = @"Returns All wetter_Werbeanzeigen Items ")]
public class wetter_WerbeanzeigenAllRequest : IReturn<List<wetter_Werbeanzeigen>>
{
    public wetter_WerbeanzeigenAllRequest()
    {
    }
}
