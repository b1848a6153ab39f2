using AppToolsV3.Api;
using ServiceStack;
using System;

namespace BrameLor.Sync.Api.Requests;

/// <summary>
/// Increases the total click count of an advertisement.
/// </summary>
[Route("/wetter_werbeanzeigen/{ID_Anzeige}/track/total_clicks", "PUT", Summary = @"IncrementTotalWerbungKlicks", Notes = "Erhöht die Gesamtzahl der Klicks für eine Werbeaktion um den angegebenen Wert")]
public class IncrementTotalWerbungKlicks : IReturn<bool>
{
    /// <summary>
    /// Filled into the route placeholder of the same name.
    /// </summary>
    public Guid ID_Anzeige { get; set; }
    /// <summary>
    /// Amount added to the stored click count.
    /// </summary>
    public int TotalClicks { get; set; }
}
