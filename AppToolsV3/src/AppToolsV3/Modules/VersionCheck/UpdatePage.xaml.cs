/*
 * Xamarin.Forms page that loads its compiled XAML, logs a page-open event each time it appears,
 * and gives a medium-length fade-from-right transition to the animation framework.
 */
using AppToolsV3.Logging;
using AppToolsV3.Views.Navigation.PageTransitions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FormsControls.Base;
using AppToolsV3.Helpers;

namespace AppToolsV3.Modules.VersionCheck
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdatePage : ContentPage, IAnimationPage, INavigatablePage
    {
        static readonly Logger _logger = new Logger();
        /// <summary>
        /// Static, so every instance of this page shares one tracker and one logger.
        /// </summary>
        private static readonly EventTrackerHelper EventTrackerHelper = new EventTrackerHelper(_logger);
        public IPageAnimation PageAnimation
        {
            get
            {
                // A new animation is built on each read, so edits to a returned one don't persist.
                return new FadePageAnimation
                {
                    Duration = FormsControls.Base.AnimationDuration.Medium,
                    Subtype = FormsControls.Base.AnimationSubtype.FromRight
                };
            }
        }
        public PageTransition IOSPageTransition { get; set; } = PageTransition.FadeAnimation;

        public UpdatePage()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            EventTrackerHelper.TrackOpenPageEvent();
        }
        /// <summary>
        /// Both animation callbacks are empty, so nothing runs when a transition starts or
        /// finishes.
        /// </summary>
        public void OnAnimationStarted(bool isPopAnimation)
        {

        }
        public void OnAnimationFinished(bool isPopAnimation)
        {

        }


    }
}
