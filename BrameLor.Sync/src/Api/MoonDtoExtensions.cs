/*
 * Derives a German moon phase label, preferring the explicit Phase and falling back to age buckets
 * when Phase is null.
 */
namespace BrameLor.Sync.Api
{
    public static class MoonDtoExtensions
    {
        public static string GetMoonPhaseName(this MoonDto moon)
        {
            if (moon.Phase is MoonPhase phase)
                switch (phase)
                {
                    case MoonPhase.New:
                        return "Neumond";

                    case MoonPhase.Full:
                        return "Vollmond";

                    case MoonPhase.Half:
                        if (moon.Age > 14)
                            return "abn. Mond";

                        return "zun. Mond";

                    // Any other phase value throws, so a new MoonPhase member needs a case here.
                    default:
                        throw new System.NotImplementedException(moon.Phase.Value.ToString());
                }

            // Without a phase, age is cut into 7-day quarters, e.g. age 10 gives "2. Viertel";
            // ages above 28 wrap to "Neumond".
            if (moon.Age <= 7)
                return "1. Viertel";

            if (moon.Age <= 14)
                return "2. Viertel";

            if (moon.Age <= 21)
                return "3. Viertel";

            if (moon.Age <= 28)
                return "4. Viertel";

            return "Neumond";
        }
    }
}
