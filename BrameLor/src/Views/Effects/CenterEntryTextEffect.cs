/*
 * Routes to the platform-specific effect registered under the given ID.
 */
using Xamarin.Forms;

namespace BrameLor.Views.Effects
{
    public class CenterEntryTextEffect : RoutingEffect
    {
        public CenterEntryTextEffect() : base("de.seltefen.CenterEntryTextEffect")
        {
        }
    }
}
