// Stand-in for Forms9Patch.ScrollViewExtensions (Forms9Patch package).
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Forms9Patch
{
    public static class ScrollViewExtensions
    {
        public static Task ScrollToRightAsync(this ScrollView scrollView, bool animated = true)
        {
            var x = System.Math.Max(0, scrollView.ContentSize.Width - scrollView.Width);
            return scrollView.ScrollToAsync(x, scrollView.ScrollY, animated);
        }
    }
}
