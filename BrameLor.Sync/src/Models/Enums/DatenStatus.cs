namespace BrameLor.Sync.Models.Enums;

/// <summary>
/// Values follow declaration order from 0, so reordering changes them.
/// </summary>
public enum DatenStatus
{
    //Daten sind aktuell vorhanden
    DatenVorhanden,
    //Daten sind veraltet
    DatenVeraltet,
    //Keine Daten vorhanden
    KeineDatenVorhanden
}
