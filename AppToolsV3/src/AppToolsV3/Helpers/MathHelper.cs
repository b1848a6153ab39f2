/*
 * For positive inputs, returns a's distance to the nearest multiple of b, e.g. FloorRemainder(9,
 * 5) = 1.
 */
namespace AppToolsV3.Helpers
{
	public static class MathHelper
	{
		public static double FloorRemainder(double a, double b)
		{
			var distance = a%b;
			if (distance > b/2)
				distance = b - distance;
			return distance;
		}
	}
}
