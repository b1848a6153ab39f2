/*
 * Maps a MoonDto to the resource path of one of eight moon-phase SVG icons, numbered 1 to 8 in the
 * path. An explicit Phase always wins, and without one the icon is chosen from Age alone.
 */
using BrameLor.Sync.Api;
using System;

namespace BrameLor.Models.Extensions
{
    public static class MoonDtoExtensions
    {
        public static string GetMoonPhaseIconPath(this MoonDto moon)
        {
            string iconPath;

            if(moon.Phase != null)
            {
                switch (moon.Phase.Value)
                {
                    case MoonPhase.New:
                        iconPath = "BrameLor.Resources.Svg.Mondphasen.1-Neumond.svg";
                        break;
                    case MoonPhase.Full:
                        iconPath = "BrameLor.Resources.Svg.Mondphasen.5-Vollmond.svg";
                        break;
                    case MoonPhase.Half:
                        // A half moon is split by Age: up to 14 gives icon 3, above 14 gives icon
                        // 7.
                        if (moon.Age <= 14)
                            iconPath = "BrameLor.Resources.Svg.Mondphasen.3-zun-Mond.svg";
                        else
                            iconPath = "BrameLor.Resources.Svg.Mondphasen.7-abn-Mond.svg";
                        break;
                    default:
                        // Any other phase value throws with the value's name as message, so a new
                        // enum member needs its own case here.
                        throw new NotImplementedException(moon.Phase.Value.ToString());
                }
            }
            else
            {
                // With no Phase, Age is bucketed in steps of 7: Age 10 fails the first test and
                // passes the second, giving icon 4, and anything above 28 wraps back to icon 1.
                if(moon.Age <= 7)
                    iconPath = "BrameLor.Resources.Svg.Mondphasen.2-erstes-Viertel.svg";
                else if(moon.Age <= 14)
                    iconPath = "BrameLor.Resources.Svg.Mondphasen.4-zweites Viertel.svg";
                else if (moon.Age <= 21)
                    iconPath = "BrameLor.Resources.Svg.Mondphasen.6-drittes-Viertel.svg";
                else if (moon.Age <= 28)
                    iconPath = "BrameLor.Resources.Svg.Mondphasen.8-viertes-Viertel.svg";
                else
                    iconPath = "BrameLor.Resources.Svg.Mondphasen.1-Neumond.svg";
            }

            return iconPath;
        }
    }
}
