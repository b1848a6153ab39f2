/*
 * Sets the current Forms application's Android window to resize when the soft keyboard opens.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace AppToolsV3.Droid
{
    public static class DroidFeatures
    {
        public static void ActivateRespectOpenKeyboard()
        {
            Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
        }
    }
}
