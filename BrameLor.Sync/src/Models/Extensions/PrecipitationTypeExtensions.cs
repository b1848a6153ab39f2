/*
 * Gives the unit for a precipitation amount: centimetres for Schnee, millimetres for every other
 * type.
 */
using BrameLor.Sync.Api;

namespace BrameLor.Sync.Models.Extensions
{
    public static class PrecipitationTypeExtensions
    {
        public static string GetUnit(this PrecipitationType type)
        {
            if (type == PrecipitationType.Schnee) return "cm";
            return "mm";
        }
    }
}
