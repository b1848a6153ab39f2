// Stand-in for FormsControls.Base (FormsControls package): the page-animation contracts pages declare.
// Plain types; the stand-in platform shows pages without transition animations.
namespace FormsControls.Base
{
    public enum AnimationDuration { Short, Medium }

    public enum AnimationSubtype { FromRight }

    public interface IPageAnimation
    {
    }

    public interface IAnimationPage
    {
        IPageAnimation PageAnimation { get; }
        void OnAnimationStarted(bool isPopAnimation);
        void OnAnimationFinished(bool isPopAnimation);
    }

    public class FadePageAnimation : IPageAnimation
    {
        public AnimationDuration Duration { get; set; }
        public AnimationSubtype Subtype { get; set; }
    }
}
