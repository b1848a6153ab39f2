/*
 * Returns the screen safe-area insets as a Xamarin.Forms Thickness.
 */
using Xamarin.Forms;

namespace AppToolsV3.Services
{
    public interface ISafeAreaService
    {
        Thickness GetSafeAreaInsets();
    }
}
