/*
 * Page transition kinds: none, slide, an iOS slide variant, and fade.
 */
using Xamarin.Forms;


namespace AppToolsV3.Views.Navigation.PageTransitions
{
    public enum PageTransition
    {
        NoneAnimation,
        SlideAnimation,
        SlideAnimationiOS,
        FadeAnimation
    }
}
