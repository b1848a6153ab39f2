/*
 * Lists logging severity levels from All through Fatal, plus Default and None.
 */
namespace AppToolsV3.Logging
{
    public enum LogLevel
    {
        Default,
        All,
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
        None
    }
}
