using Xamarin.Forms;

namespace AppToolsV3.Views.Effects
{
    /// <summary>
    /// Lets a ScrollView reach under the safe area (the platform resolves "de.seltefen.NoSafeAreaForScrollViewEffect").
    /// </summary>
    public class NoSafeAreaForScrollViewEffect : RoutingEffect
    {
        public NoSafeAreaForScrollViewEffect() : base(Constants.ResolutionPath + "." + nameof(NoSafeAreaForScrollViewEffect)) { }
    }

    /// <summary>
    /// Stops a ScrollView from bouncing at its ends.
    /// </summary>
    public class NoBouncingForScrollViewEffect : RoutingEffect
    {
        public NoBouncingForScrollViewEffect() : base(Constants.ResolutionPath + "." + nameof(NoBouncingForScrollViewEffect)) { }
    }

    /// <summary>
    /// Draws an Entry without the platform's underline/border.
    /// </summary>
    public class EntryNoBorderEffect : RoutingEffect
    {
        public EntryNoBorderEffect() : base(Constants.ResolutionPath + "." + nameof(EntryNoBorderEffect)) { }
    }
}
