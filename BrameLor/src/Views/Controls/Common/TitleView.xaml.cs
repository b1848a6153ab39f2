/*
 * Code-behind for a title header whose IsLarge bindable property sets the icon size and both label
 * font sizes. Taps on the icon are passed to a tap helper that activates the debug page.
 */
using AppToolsV3;
using AppToolsV3.Helpers;
using AppToolsV3.Logging;
using BrameLor.Views.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TitleView
	{
        private static readonly Logger _logger = new Logger();

        public static readonly BindableProperty IsLargeProperty = BindableProperty.Create(
        propertyName: nameof(IsLarge),
        returnType: typeof(bool),
        declaringType: typeof(TitleView),
        defaultValue: false,
        defaultBindingMode: BindingMode.OneWay);

        public bool IsLarge
        {
            get => (bool)GetValue(IsLargeProperty);
            set => SetValue(IsLargeProperty, value);
        }

        public TitleView()
        {
            // Configured with 2 taps in debug mode and 7 otherwise, over half a second; exceptions
            // are logged and not rethrown, so they never leave the tap handler.
            _iconTapGestureHelper = new TapGestureHelper(StaticValues.IsDebugMode ? 2 : 7, System.TimeSpan.FromSeconds(0.5), () =>
            {
                try
                {
                    DebugPage.ActivateDebug(false);

                }
                catch (System.Exception ex)
                {
                    _logger.Error(ex);
                }
            });

            InitializeComponent();
            // Must follow InitializeComponent, which creates Icon and the labels; raising the
            // change here applies the sizes for the default false.
            OnPropertyChanged(nameof(IsLarge));
        }

        private readonly TapGestureHelper _iconTapGestureHelper;

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            // Large gives icon 90 and fonts 20 and 14, small gives 60, 16.5 and 12.
            if (propertyName == nameof(IsLarge))
            {
                Icon.WidthRequest = Icon.HeightRequest = IsLarge ? 90 : 60;
                LblTitle.FontSize = IsLarge ? 20 : 16.5;
                LblSubtitle.FontSize = IsLarge ? 14 : 12;
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            _iconTapGestureHelper.Tap();
        }
    }
}
