/*
 * Three moon change states: Keine, Zunehmend and Abnehmend, numbered 0 to 2.
 */
namespace BrameLor.Sync.Api;

public enum MoonChange
{
    Keine = 0,
    Zunehmend = 1,
    Abnehmend = 2
}
