/*
 * Tests whether two doubles differ by strictly less than the tolerance.
 */
using System;


namespace AppToolsV3.Helpers.Extensions
{
    public static class MathExtensions
    {
        public static bool EqualsNearly(this double a, double b, double tolerance)
        {
            return Math.Abs(a - b) < tolerance;
        }
    }
}
