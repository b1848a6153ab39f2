// Stand-in for the platform half of the app's TouchEffect (resolution "de.seltefen.TouchEffect"): the stand-in screen's
// touches on a view reach the effect attached to it, which hands them to the app's RoutingEffect (OnTouchAction).
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>The view's native side for effects: platform effects attach to the view itself.</summary>
    internal sealed class StandinEffectControlProvider : IEffectControlProvider
    {
        internal static readonly StandinEffectControlProvider Instance = new StandinEffectControlProvider();

        public void RegisterEffect(Effect effect)
        {
            if (effect is PlatformEffect<object, object> platformEffect)
            {
                platformEffect.SetContainer(platformEffect.Element);
                platformEffect.SetControl(platformEffect.Element);
            }
        }
    }

    internal sealed class TouchPlatformEffect : PlatformEffect<object, object>
    {
        internal const string ResolutionGroup = "de.seltefen";
        internal const string EffectName = "TouchEffect";
        static readonly ConditionalWeakTable<Element, TouchPlatformEffect> s_attached = new ConditionalWeakTable<Element, TouchPlatformEffect>();
        static long s_nextId;

        protected override void OnAttached() => s_attached.AddOrUpdate(Element, this);

        protected override void OnDetached() => s_attached.Remove(Element);

        /// <summary>One finger down at the point (device-independent units in the view) and up again.</summary>
        internal static bool Tap(VisualElement view, Point location)
        {
            if (!s_attached.TryGetValue(view, out var effect))
                return false;
            var routing = view.Effects.OfType<RoutingEffect>().FirstOrDefault(e => e.GetType().GetMethod("OnTouchAction") != null);
            var onTouch = routing?.GetType().GetMethod("OnTouchAction");
            if (onTouch == null)
                return false;
            var argsType = onTouch.GetParameters()[1].ParameterType;
            var typeEnum = argsType.GetConstructors()[0].GetParameters()[1].ParameterType;
            var id = ++s_nextId;
            foreach (var (type, inContact) in new[] { ("Pressed", true), ("Released", false) })
                onTouch.Invoke(routing, new[] { view, Activator.CreateInstance(argsType, id, Enum.Parse(typeEnum, type), location, inContact) });
            return true;
        }
    }
}
