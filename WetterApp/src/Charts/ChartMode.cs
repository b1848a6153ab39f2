/*
 * Declares a two-valued chart mode, Scroll or Full, numbered 0 and 1.
 */
namespace WetterApp.Charts
{
    public enum ChartMode
    {
        Scroll = 0,
        Full = 1
    }
}
