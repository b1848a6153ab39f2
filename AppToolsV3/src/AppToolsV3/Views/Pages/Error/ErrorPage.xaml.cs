/*
 * Shows an error page that records a page-open event through a shared tracker each time it
 * appears, and supplies a medium fade animation from the right.
 */
using AppToolsV3.Helpers;
using AppToolsV3.Logging;
using FormsControls.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppToolsV3.Views.Pages.Error
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ErrorPage : ContentPage, IAnimationPage, Views.Navigation.PageTransitions.INavigatablePage
	{
		static readonly Logger                  _logger             = new Logger();
		/// <summary>
		/// Static, so every ErrorPage instance shares one logger and tracker.
		/// </summary>
		static readonly EventTrackerHelper      EventTrackerHelper  = new EventTrackerHelper(_logger);


		public IPageAnimation PageAnimation
		{
			get
			{
				// Each read builds a new animation object instead of reusing one.
				return new FadePageAnimation
				{
					Duration = AnimationDuration.Medium,
					Subtype = AnimationSubtype.FromRight
				};
			}
		}
		public Views.Navigation.PageTransitions.PageTransition IOSPageTransition { get; set; } = Views.Navigation.PageTransitions.PageTransition.FadeAnimation;


		public ErrorPage ()
		{
			InitializeComponent ();
		}


		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Runs on every appearance, not only the first, so returning to the page logs again.
			EventTrackerHelper.TrackOpenPageEvent(nameof(ErrorPage), null);
		}


		public void OnAnimationStarted(bool isPopAnimation)
		{
		}

		public void OnAnimationFinished(bool isPopAnimation)
		{
		}
	}
}
