/*
 * Holds a shared constant for the single space character.
 */
namespace AppToolsV3
{
    public static class Constants
    {
        public const char Whitespace = ' ';
    }
}
