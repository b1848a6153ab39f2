/*
 * Declares three lowercase close types, none, sheer and decreasing, numbered 0 to 2.
 */
namespace WetterApp.Charts
{
    public enum GraphCloseType
    {
        none = 0,
        sheer = 1,
        decreasing = 2,
    }
}
