/*
 * UV index bands from Niedrig to Extrem, with ascending, non-consecutive values.
 */
namespace BrameLor.Sync.Api;

public enum UVIndex
{
    Niedrig = 0,
    Maessig = 3,
    Hoch = 6,
    SehrHoch = 8,
    Extrem = 11
}
