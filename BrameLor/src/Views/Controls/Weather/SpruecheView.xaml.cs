/*
 * Shows one saying from a bindable SpruchDefinitionDto, tinting the icon and text with the color
 * scheme derived from it. The constructor scales the icon and font up on wide screens and limits
 * the label to 80% of screen width. Each time a non-null definition is set, the property-change
 * override pushes its colors and text into the controls.
 */
using System.Runtime.CompilerServices;
using AppToolsV3;
using AppToolsV3.Logging;
using BrameLor.Sync.Api;
using BrameLor.Sync.Api.Models.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Weather
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpruecheView
    {
        private static readonly Logger _logger = new Logger();

        public static readonly BindableProperty SpruchDefinitionProperty = BindableProperty.Create(nameof(SpruchDefinition), typeof(SpruchDefinitionDto), typeof(SpruecheView), null, BindingMode.OneWay);

        public SpruchDefinitionDto SpruchDefinition
        {
            get => (SpruchDefinitionDto)GetValue(SpruchDefinitionProperty);
            set => SetValue(SpruchDefinitionProperty, value);
        }

        public SpruecheView()
        {
            InitializeComponent();
            InitExtremgroesse();

            LblText.WidthRequest = StaticValues.ScreenWidth * 0.8;
        }

        private void InitExtremgroesse()
        {
            // Screens narrower than 580 keep the XAML sizes; at 600, for example, the icon grows
            // by half and the font by 4.
            if (StaticValues.ScreenWidth < 580) return;

            Icon.WidthRequest *= 1.5;
            Icon.HeightRequest *= 1.5;
            LblText.FontSize += 4;
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The base call runs first so other bound listeners are still notified.
            base.OnPropertyChanged(propertyName);

            // A null definition is skipped, so the previously shown text and colors stay in place.
            if (propertyName == nameof(SpruchDefinition) && SpruchDefinition != null)
            {
                var schema = SpruchDefinition.GetSpruchFarbschema();
                Icon.TintColor = schema.LogoColor;
                LblText.TextColor = schema.TextColor;

                LblText.Text = SpruchDefinition.Spruch;
            }
        }
    }
}
