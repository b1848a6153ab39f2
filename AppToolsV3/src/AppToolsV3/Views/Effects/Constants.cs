/*
 * Holds the ResolutionPath string constant in the effects namespace.
 */
namespace AppToolsV3.Views.Effects
{
    public static class Constants
    {
        public const string  ResolutionPath = "de.seltefen";
    }
}
