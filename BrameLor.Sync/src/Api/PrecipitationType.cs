/*
 * Precipitation kinds; None is 0, and the others run from 11 to 14.
 */
namespace BrameLor.Sync.Api;

public enum PrecipitationType
{
    None = 0,
    Regen = 11,
    Schnee = 12,
    Schneeregen = 13,
    GefrierenderRegen = 14
}
