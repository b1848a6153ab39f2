/*
 * Named cloud levels from Wolkenlos to Bedeckt, with rising, non-consecutive values.
 */
namespace BrameLor.Sync.Api;

public enum Bewoelkungsangabe
{
    Wolkenlos = 0,
    GeringBewoelkt = 1,
    LeichtBewoelkt = 16,
    Wolkig = 31,
    StarkBewoelkt = 71,
    NahezuBedeckt = 91,
    Bedeckt = 100
}
