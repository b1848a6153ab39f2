/*
 * Maps each of the eight wind directions to a short label, hyphenating the compound ones.
 */
namespace BrameLor.Sync.Api
{
    public static class WindDirectionExtensions
    {
        public static string GetTitle(this WindDirection windrichtung)
        {
            switch (windrichtung)
            {
                case WindDirection.N: return "N";
                case WindDirection.NW: return "N-W";
                case WindDirection.W: return "W";
                case WindDirection.SW: return "S-W";
                case WindDirection.S: return "S";
                case WindDirection.SO: return "S-O";
                case WindDirection.O: return "O";
                case WindDirection.NO: return "N-O";
                default:
                    // Any other enum value throws, so a new WindDirection member needs a label
                    // here.
                    throw new System.NotImplementedException(windrichtung + " ist nicht implementiert");
            }
        }
    }
}
