/*
 * Derives margins or paddings from a Thickness. Left, Top, Right, Bottom, Horizontal and Vertical
 * keep only the named sides and zero the rest. The Set helpers copy every side except one.
 * Thickness is a struct, so the original value is not changed. Constructor arguments run left,
 * top, right, bottom.
 */
using Xamarin.Forms;

namespace AppToolsV3.Helpers.Extensions
{
    public static class ThicknessExtensions
    {
        public static Thickness Left(this Thickness thickness)
            => new Thickness(thickness.Left, 0, 0, 0);

        public static Thickness Top(this Thickness thickness)
            => new Thickness(0, thickness.Top, 0, 0);

        public static Thickness Right(this Thickness thickness)
            => new Thickness(0, 0, thickness.Right, 0);

        public static Thickness Bottom(this Thickness thickness)
            => new Thickness(0, 0, 0, thickness.Bottom);

        /// <summary>
        /// Example: (1, 2, 3, 4) gives (1, 0, 3, 0).
        /// </summary>
        public static Thickness Horizontal(this Thickness thickness)
            => new Thickness(thickness.Left, 0, thickness.Right, 0);
        
        public static Thickness Vertical(this Thickness thickness)
            => new Thickness(0, thickness.Top, 0, thickness.Bottom);

        /// <summary>
        /// Example: (1, 2, 3, 4).SetLeft(9) gives (9, 2, 3, 4).
        /// </summary>
        public static Thickness SetLeft(this Thickness thickness, double newLeft)
            => new Thickness(newLeft, thickness.Top, thickness.Right, thickness.Bottom);
        
        public static Thickness SetTop(this Thickness thickness, double newTop)
            => new Thickness(thickness.Left, newTop, thickness.Right, thickness.Bottom);
        
        public static Thickness SetRight(this Thickness thickness, double newRight)
            => new Thickness(thickness.Left, thickness.Top, newRight, thickness.Bottom);
        
        public static Thickness SetBottom(this Thickness thickness, double newBottom)
            => new Thickness(thickness.Left, thickness.Top, thickness.Right, newBottom);
    }
}
