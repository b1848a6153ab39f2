/*
 * Shows an ad overlay image that bounces until the user taps it. The view binds its
 * IsAnimationActive to the view model's flag. When the flag becomes true, OnPropertyChanged starts
 * an animation loop without awaiting it. The view model sets the flag on construction unless the
 * stored ad info records an earlier click. The click command records the click, opens the
 * WerbungView flyout and then clears the flag.
 */
using AppToolsV3;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using AppToolsV3.Views;
using BrameLor.Sync.Api;
using BrameLor.Sync.Controller;
using BrameLor.Sync.Helpers.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Werbung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WerbungOverlay : ContentView
    {
        private const int _animationDurationMs = 500;
        /// <summary>
        /// Each loop stores a fresh Guid here; an older loop finds it no longer matches and stops,
        /// so a second start leaves only one loop running.
        /// </summary>
        private System.Guid _animationToken;
        private static readonly Logger _logger = new Logger();

        public static readonly BindableProperty IsAnimationActiveProperty = BindableProperty.Create("IsAnimationActive", typeof(bool), typeof(WerbungOverlay), false, defaultBindingMode: BindingMode.OneWay);

        public bool IsAnimationActive
        {
            get => (bool) GetValue(IsAnimationActiveProperty);
            set => SetValue(IsAnimationActiveProperty, value);
        }

        public WerbungOverlay()
        {
            InitializeComponent();

            this.SetBinding(IsAnimationActiveProperty, nameof(WerbungOverlayVm.IsAnimationActive));
        }

        private async System.Threading.Tasks.Task RunAnimation()
        {
            var token = _animationToken = System.Guid.NewGuid();
            while (IsAnimationActive && token == _animationToken)
            {
                // TranslateTo is not awaited; the equal Delay paces each half, so one bounce takes
                // 1000 ms. A hidden image is skipped, but the delay still runs.
                if (Image.IsVisible) Image.TranslateTo(4.0, -4.0, _animationDurationMs, Easing.CubicIn);
                await System.Threading.Tasks.Task.Delay(_animationDurationMs).ConfigureAwait(true);

                if (Image.IsVisible) Image.TranslateTo(0.0, 0, _animationDurationMs, Easing.BounceOut);
                await System.Threading.Tasks.Task.Delay(_animationDurationMs).ConfigureAwait(true);
            }
        }

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Only a change to true starts a loop; a change to false is seen by the running loop
            // at its next check, up to 1000 ms later.
            if (propertyName == nameof(IsAnimationActive) && IsAnimationActive)
            {
                RunAnimation().FireAndForget();
            }
        }
    }

    public class WerbungOverlayVm : ViewModelBase
    {
        public wetter_Werbeanzeigen Werbeanzeige { get; }
        bool _isAnimationActive;

        private BrameLor.Sync.Models.Dto.WerbungInfoDto WerbungInfo { get; set; }

        public Thickness OverlayPosition
        {
            get
            {
                // Insets below 30 shift the overlay 15 units higher (-155 instead of -140); the
                // right margin is -160 either way.
                if (StaticValues.SafeAreaInsets.Top < 30)
                {
                    return new Thickness(0.0, -155.0, -160.0, 0.0);
                }
                else
                {
                    return new Thickness(0.0, -140.0, -160.0, 0.0);
                }
            }
        }
        public ImageSource OverlayImage => ImageSource.FromStream(() => WerbeanzeigenBilderDBController.ReadOverlay(Werbeanzeige));

        public bool IsAnimationActive
        {
            get => _isAnimationActive;
            private set => SetProperty(ref _isAnimationActive, value);
        }

        public WerbungOverlayVm(wetter_Werbeanzeigen werbeanzeige)
        {
            Werbeanzeige = werbeanzeige;
            // UserHasClickedBounce on this record decides whether the bounce starts.
            WerbungInfo = WerbungInfoDBController.GetOrCreateInfo(Werbeanzeige);

            if (!WerbungInfo.UserHasClickedBounce)
            {
                IsAnimationActive = true;
            }
        }

        /// <summary>
        /// Expression-bodied, so each read builds a new command.
        /// </summary>
        public AppToolsV3.Commanding.OccupyingCommand ClickedCommand => new AppToolsV3.Commanding.OccupyingCommand(async () =>
        {
            // Reloaded by Id so the increment and update build on the stored record, not the copy
            // read at construction.
            WerbungInfo = WerbungInfoDBController.GetById(WerbungInfo.Id);

            WerbungInfo.UserHasClickedBounce = true;
            WerbungInfo.CountClicks += 1;
            WerbungInfoDBController.Update(WerbungInfo);

            var flyout = new WerbungView(new WerbungViewVm(Werbeanzeige));
            await flyout.OpenAsync().ConfigureAwait(true);

            // Cleared once the flyout is open, not when it closes.
            IsAnimationActive = false;

            await flyout.AwaitCloseAsync().ConfigureAwait(false);
        });
    }
}
