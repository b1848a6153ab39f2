/*
 * Eight wind directions numbered 0 to 7, starting at O and ending at SO.
 */
namespace BrameLor.Sync.Api;

public enum WindDirection
{
    O = 0,
    NO = 1,
    N = 2,
    NW = 3,
    W = 4,
    SW = 5,
    S = 6,
    SO = 7
}
