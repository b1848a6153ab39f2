/*
 * Declares two empty column types and TextWithUnit with two unit-placement flags.
 */
namespace WetterApp.Charts
{
    public class ChartColumns
    {
    }

    public class ChartColumn
    {
    }

    public class TextWithUnit
    {
        public bool HasUnit { get; set; }
        public bool IsUnitBelow { get; set; }
    }
}
