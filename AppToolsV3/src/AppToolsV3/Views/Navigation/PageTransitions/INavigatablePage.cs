/*
 * A page that carries the transition to use on iOS.
 */
using Xamarin.Forms;

namespace AppToolsV3.Views.Navigation.PageTransitions
{
    public interface INavigatablePage
    {
        PageTransition IOSPageTransition { get; set; }
    }
}
