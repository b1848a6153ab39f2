namespace BrameLor.Sync.Models.Enums;

/// <summary>
/// Values follow declaration order from 0, so reordering changes them.
/// </summary>
public enum DatenAktualitaet
{
    //Daten sind aktuell
    Aktuell,
    //Die Daten können für die km² aktualisiert werden.
    UpdateMoeglich,
    //Es wird sich die aktuellen Daten vom Server geholt.
    Veraltet
}
