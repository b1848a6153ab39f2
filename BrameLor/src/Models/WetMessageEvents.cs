/*
 * Holds three app-wide MessageEvent instances, built once by the static initializers, each named
 * after its own property through nameof so the name string follows a rename.
 */
using AppToolsV3.Commanding;
using BrameLor.Models;
using BrameLor.Views.Controls.MeineOrte;

namespace BrameLor.Models
{
    public static class WetMessageEvents
    {
        public static MessageEvent<object, string> EinstellungChangedEvent { get; } = new MessageEvent<object, string>(nameof(EinstellungChangedEvent));
        public static MessageEvent<object, int> GlobalSelectedCityIdChangedEvent { get; } = new MessageEvent<object, int>(nameof(GlobalSelectedCityIdChangedEvent));
        public static MessageEvent<MeineOrteControlVm> SortierreihenfolgeChangedEvent { get; } = new MessageEvent<MeineOrteControlVm>(nameof(SortierreihenfolgeChangedEvent));
    }
}
