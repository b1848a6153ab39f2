/*
 * Sixteen weather conditions numbered 1 to 16. None is zero, so a default-initialized WetterType
 * value matches no named member.
 */
namespace BrameLor.Sync.Api;

public enum WetterType
{
    Wolkenlos = 1,
    SonnigUndHeiss = 2,
    LeichtBewoelkt = 3,
    Bewoelkt = 4,
    BewoelktMitSchauern = 5,
    BewoelktMitSchneeregen = 6,
    BewoelktMitSchneeschauern = 7,
    StarkBewoelkt = 8,
    DichtBewoelktMitRegen = 9,
    ErgiebigerRegen = 10,
    DichtBewoelktMitSchneefall = 11,
    DichtBewoelktMitSchneeregen = 12,
    Gewitter = 13,
    Nebel = 14,
    Hochnebel = 15,
    MeistSonnig = 16
}
