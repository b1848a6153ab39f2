/*
 * Declares a two-valued mode, Hour or Day, with fixed underlying values 0 and 1.
 */
namespace WetterApp.Charts
{
    public enum ChartDataMode
    {
        Hour = 0,
        Day = 1
    }
}
