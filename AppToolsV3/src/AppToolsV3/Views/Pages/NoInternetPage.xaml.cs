/*
 * A Xamarin.Forms page that logs a page-open event each time it appears and supplies a short
 * right-side fade for navigation; its view model comes from the binding context rather than being
 * created here.
 */
using AppToolsV3.Logging;
using AppToolsV3.Views.Navigation;
using AppToolsV3.Views.Navigation.PageTransitions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FormsControls.Base;
using AppToolsV3.Helpers;

namespace AppToolsV3.Views.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoInternetPage : ContentPage, IAnimationPage, INavigatablePage
    {

        #region Properties

        static readonly Logger _logger = new Logger();
        /// <summary>
        /// Static, so every instance of this page shares one tracker built on the shared logger.
        /// </summary>
        private static readonly EventTrackerHelper EventTrackerHelper = new EventTrackerHelper(_logger);
        /// <summary>
        /// The as-cast yields null when no binding context is set or it is another type.
        /// </summary>
        public NoInternetPageVm Vm => BindingContext as NoInternetPageVm;
        /// <summary>
        /// The getter builds a new animation object on every read.
        /// </summary>
        public IPageAnimation PageAnimation { get => new FadePageAnimation { Duration = AnimationDuration.Short, Subtype = AnimationSubtype.FromRight }; }
        #endregion


        #region Constructors

        public NoInternetPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // nameof ties the tracked name to the class name, so renaming the class changes the
            // reported event.
            EventTrackerHelper.TrackOpenPageEvent(nameof(NoInternetPage));
        }

        #endregion

        #region IAnimationPage implementation
        public PageTransition IOSPageTransition { get; set; } = PageTransition.FadeAnimation;
        public void OnAnimationStarted(bool isPopAnimation)
        {
        }
        public void OnAnimationFinished(bool isPopAnimation)
        {
        }
        #endregion
    }
}
