/*
 * Page transition kinds, from no animation to slide and fade variants.
 */
namespace BrameLor.Sync.Api;

public enum PageTransition
{
    NoneAnimation = 0,
    SlideAnimation = 1,
    SlideAnimationiOS = 2,
    FadeAnimation = 3
}
