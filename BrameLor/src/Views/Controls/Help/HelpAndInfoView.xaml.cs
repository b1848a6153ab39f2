/*
 * Builds the help and info panel in code rather than from XAML. The constructor runs
 * InitializeComponent, which first registers a title style, two flow-text styles and a gradient
 * shadow template in the view's own Resources. It then builds a dark header with a close button
 * and a scrolling body of explanatory sections ending in phone and e-mail contact cards. Last, it
 * sets a root grid whose header row is sized to content and whose body row takes the remaining
 * height. Every helper resolves its style through FindResource, so the locally added styles win
 * over app-wide keys. The click handlers wired here close the enclosing flyout, dial the support
 * label's text or compose a mail to the e-mail label's text.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SharedSourceImage = AppToolsV3.Views.Controls.SharedSourceImage;

namespace BrameLor.Views.Controls.Help
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpAndInfoView : ContentView
    {
        public HelpAndInfoView()
        {
            // The click handlers read LblSupport.Text and LblEmail.Text, and this method assigns
            // those fields, so it must finish before any button can be tapped.
            InitializeComponent();
        }

        /// <summary>
        /// Resources are added before any control that looks them up; moving a Resources.Add below
        /// its first FindResource use sends the lookup to the application dictionary for that key.
        /// </summary>
        private void InitializeComponent()
        {
            #region Styles

            #region LabelTitleStyle

            var labelTitleStyle = new Style(typeof(Label))
            {
                BasedOn = (Style)FindResource("LabelBlack"),
                Setters =
                {
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 22d,
                    },
                    new Setter
                    {
                        Property = Label.TextColorProperty,
                        Value = FindResource("MR Green"),
                    },
                    new Setter
                    {
                        Property = Label.HorizontalTextAlignmentProperty,
                        Value = TextAlignment.Center
                    }
                }
            };

            Resources.Add("LabelTitleStyle", labelTitleStyle);

            #endregion

            #region FlowTextRegularStyle

            var flowTextRegularStyle = new Style(typeof(Label))
            {
                BasedOn = (Style)FindResource("FlowTextRegularStyle"),
                Setters =
                {
                    new Setter
                    {
                        Property = View.MarginProperty,
                        Value = new Thickness(25, 0),
                    }
                }
            };

            Resources.Add("FlowStyle", flowTextRegularStyle);

            #endregion

            #region FlowTextBlackStyle

            var flowTextBlackStyle = new Style(typeof(Label))
            {
                BasedOn = (Style)FindResource("FlowTextBlackStyle"),
                Setters =
                {
                    new Setter
                    {
                        Property = View.MarginProperty,
                        Value = new Thickness(25, 0),
                    }
                }
            };

            Resources.Add("FlowBlackStyle", flowTextBlackStyle);

            #endregion

            #region HeaderShadowControlTemplate

            var headerShadowControlTemplate = new ControlTemplate(() => new Xamarin.Forms.PancakeView.PancakeView
            {
                BackgroundGradientStartPoint = new Point(0.5, 1),
                BackgroundGradientEndPoint = new Point(0.5, 0),
                BackgroundGradientStops = new Xamarin.Forms.PancakeView.GradientStopCollection
                {
                    new Xamarin.Forms.PancakeView.GradientStop {Color = (Color)FindResource("MR Black"), Offset = 1 },
                    new Xamarin.Forms.PancakeView.GradientStop {Color = Color.Transparent, Offset = 0 }
                },
                HeightRequest = 4
            });

            Resources.Add("HeaderShadowControlTemplate", headerShadowControlTemplate);

            #endregion

            #endregion Styles

            #region Header

            var headerTitle = new Label
            {
                Text = "HILFE UND INFO",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Style = (Style)FindResource("LabelRegular"),
                FontSize = 10,
                TextColor = Color.White
            };

            var closeIcon = CreateImage("BrameLor.Resources.Svg.MeineOrte.x_black_gray.svg", 22, 22);
            closeIcon.VerticalOptions = LayoutOptions.Center;
            closeIcon.HorizontalOptions = LayoutOptions.End;
            closeIcon.Margin = new Thickness(0, 0, 18, 0);

            BtnClose = new Button { BackgroundColor = Color.Transparent };
            BtnClose.Clicked += BtnClose_Clicked;

            var header = new Xamarin.Forms.PancakeView.PancakeView
            {
                BackgroundColor = Color.FromHex("#293D4F"),
                CornerRadius = new CornerRadius(20, 20, 0, 0),
                HeightRequest = 34,
                Content = new Grid
                {
                    Children =
                    {
                        headerTitle,
                        new Grid
                        {
                            HorizontalOptions = LayoutOptions.End,
                            WidthRequest = 60,
                            Children = { closeIcon, BtnClose }
                        }
                    }
                }
            };

            #endregion

            #region Content

            var content = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 25, 0, 0)
            };

            content.Children.Add(CreateTitleLabel("PROGNOSE-WERTE", 10));

            var forecastLabel = new Label
            {
                Style = (Style)FindResource("FlowStyle"),
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = "Die dargestellten Wetterdaten stammen aus meteorologischen Prognosemodellen. Es handelt sich also\n" },
                        new Span
                        {
                            Text = "ausschließlich um berechnete Werte.\n",
                            FontFamily = (string)FindResource("LatoBlack"),
                            FontSize = 16
                        },
                        new Span { Text = "Wir berechnen die Daten mehrmals täglich. Bei aktiver Internetverbindung, aktualisieren sich die Daten automatisch." }
                    }
                }
            };
            content.Children.Add(forecastLabel);

            content.Children.Add(CreateHeaderShadow());
            content.Children.Add(CreateTitleLabel("WETTER-ZUSTÄNDE", 10));
            content.Children.Add(new WetterzustandView());

            content.Children.Add(CreateHeaderShadow());
            content.Children.Add(CreateTitleLabel("PARAMETER", 10));

            content.Children.Add(CreateParameterTitle("Niederschlag", "WetterApp.Draw.Resources.Svg.Header.icon_niederschlag.svg", 25, 22));
            content.Children.Add(CreateFlowLabel("Die Menge des Niederschlages wird in mm angegeben, wenn es sich um Regen, gefrierenden Regen oder Schneeregen  handelt. Fällt der Niederschlag in Form von Schnee, ändert sich die Einheit auf cm, wobei folgende Faustregel gilt: 1 cm Neuschnee ergibt in etwa 1 mm Niederschlag. Folgende Symbole verdeutlichen die Art des Niederschlages:"));
            content.Children.Add(new BoxView { HeightRequest = 22 });

            var precipitationGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                ColumnSpacing = 16,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                RowSpacing = 0
            };

            var rainIcon = CreateImage("BrameLor.Resources.Svg.Help.niederschlag_weiss_blau.svg", 40, 45);
            Grid.SetColumn(rainIcon, 0);
            precipitationGrid.Children.Add(rainIcon);

            var snowIcon = CreateImage("BrameLor.Resources.Svg.Help.schnee_weiss_blau.svg", 40, 45);
            Grid.SetColumn(snowIcon, 1);
            precipitationGrid.Children.Add(snowIcon);

            var rainAmount = CreateAmountLabel(" mm");
            rainAmount.Margin = new Thickness(0, 0, 0, 10);
            Grid.SetRow(rainAmount, 1);
            Grid.SetColumn(rainAmount, 0);
            precipitationGrid.Children.Add(rainAmount);

            var snowAmount = CreateAmountLabel(" cm");
            Grid.SetRow(snowAmount, 1);
            Grid.SetColumn(snowAmount, 1);
            precipitationGrid.Children.Add(snowAmount);

            content.Children.Add(precipitationGrid);

            content.Children.Add(CreateFlowLabel("Der %-Wert beschreibt die Niederschlags-Wahrscheinlichkeit. Zum Beispiel ist eine Niederschlags-Wahrscheinlichkeit von 80 % so zu interpretieren, dass es in 8 von 10 Fällen (Tagen) bei der (für \"morgen\") prognostizierten Wetterlage am betreffenden Ort geregnet hat."));

            content.Children.Add(CreateHeaderShadow());
            content.Children.Add(CreateParameterTitle("Temperatur", "WetterApp.Draw.Resources.Svg.Header.icon_temperatur.svg", 13, 26));
            content.Children.Add(CreateFlowLabel("Der berechnete Wert bezieht sich auf die Lufttemperatur in 2 m Höhe."));

            content.Children.Add(CreateHeaderShadow());
            content.Children.Add(CreateParameterTitle("Wind", "WetterApp.Draw.Resources.Svg.Header.icon_wind.svg", 22, 18));
            content.Children.Add(CreateFlowLabel("In der Tabelle beschreibt der Wert die durchschnittliche Geschwindigkeit des Windes. Im Diagramm sind zusätzlich die Werte der Böen dargestellt.\nDie Pfeile beschreiben die Richtung, aus der der Wind weht. Zum Beispiel bedeutet \"SW\", dass der Wind aus Süd-Westen weht."));
            content.Children.Add(new BoxView { HeightRequest = 5 });

            var windArrow = CreateImage("BrameLor.Resources.Svg.Help.arrow_winddirection_black.svg", 28, 28);
            windArrow.Margin = new Thickness(0, 0, 0, 2);
            content.Children.Add(windArrow);

            content.Children.Add(new Label
            {
                Style = (Style)FindResource("LabelRegular"),
                Text = "SW",
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 10
            });

            content.Children.Add(CreateHeaderShadow());
            content.Children.Add(CreateParameterTitle("Luftfeuchte", "WetterApp.Draw.Resources.Svg.Header.icon_luftfeuchte.svg", 17, 23));
            content.Children.Add(CreateFlowLabel("Sie wird in % angegeben. Je niedriger die relative Luftfeuchte, desto trockener die Luft."));

            content.Children.Add(CreateHeaderShadow());
            content.Children.Add(CreateParameterTitle("Luftdruck", "WetterApp.Draw.Resources.Svg.Header.icon_luftdruck.svg", 22, 22));
            content.Children.Add(CreateFlowLabel("1 hPa entspricht 1 mbar Luftdruck. In der Regel deutet eine Zunahme des Luftdrucks eine Wetterbesserung an und umgekehrt."));

            content.Children.Add(CreateHeaderShadow());
            content.Children.Add(CreateTitleLabel("HILFE UND FEEDBACK", 50));

            #region Support

            var supportIcon = CreateImage("BrameLor.Resources.Svg.Help.support.svg", 19, 24);

            LblSupport = new Label
            {
                Style = (Style)FindResource("LabelBlack"),
                Text = "01234-5678-0000",
                VerticalTextAlignment = TextAlignment.Center
            };

            BtnSupport = new Button { BackgroundColor = Color.Transparent };
            BtnSupport.Clicked += BtnSupport_Clicked;

            content.Children.Add(CreateContactCard(supportIcon, LblSupport, BtnSupport, new Thickness(32, 0, 32, 10)));

            #endregion

            #region Email

            var mailIcon = CreateImage("BrameLor.Resources.Svg.Help.mail.svg", 22, 14);
            mailIcon.VerticalOptions = LayoutOptions.Center;
            mailIcon.Margin = new Thickness(0, 4, 0, 0);

            LblEmail = new Label
            {
                Style = (Style)FindResource("LabelBlack"),
                Text = "apps@support.example",
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14
            };

            BtnEmail = new Button { BackgroundColor = Color.Transparent };
            BtnEmail.Clicked += BtnEmail_Clicked;

            content.Children.Add(CreateContactCard(mailIcon, LblEmail, BtnEmail, new Thickness(32, 0)));

            #endregion

            content.Children.Add(new BoxView { HeightRequest = 42 });

            var closeBottomIcon = CreateImage("BrameLor.Resources.Svg.Help.schliessen_white_black.svg", 64, 64);
            closeBottomIcon.HorizontalOptions = LayoutOptions.Center;
            closeBottomIcon.VerticalOptions = LayoutOptions.Center;

            BtnCloseBottom = new Button { BackgroundColor = Color.Transparent };
            BtnCloseBottom.Clicked += BtnClose_Clicked;

            content.Children.Add(new Grid
            {
                HeightRequest = 120,
                WidthRequest = 120,
                HorizontalOptions = LayoutOptions.Center,
                Children = { closeBottomIcon, BtnCloseBottom }
            });

            content.Children.Add(new BoxView { HeightRequest = 190 });

            #endregion

            #region Root

            var background = new SharedSourceImage();
            background.SetValue(SharedSourceImage.SharedSourceProperty, "BrameLor.Resources.Jpg.bg_blur.jpg");
            background.Fill = Forms9Patch.Fill.AspectFit;
            background.Opacity = 0.5;

            var body = new Grid
            {
                BackgroundColor = Color.FromHex("#F2F2F2"),
                Children =
                {
                    background,
                    new ScrollView
                    {
                        VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                        Content = content
                    }
                }
            };
            Grid.SetRow(body, 1);

            var root = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                },
                RowSpacing = 0,
                Children = { header, body }
            };

            Content = root;

            #endregion
        }

        private object FindResource(string key)
        {
            // Looks in this view's own Resources first, so keys added during construction
            // ("LabelTitleStyle", "FlowStyle", "HeaderShadowControlTemplate") resolve before the
            // app-wide dictionary is consulted.
            if (Resources.TryGetValue(key, out var value))
                return value;

            // The application indexer is used rather than TryGetValue, so a key missing from both
            // dictionaries throws instead of returning null.
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Fill.Fill stretches the image to exactly the requested width and height, so the sizes
        /// given are the drawn size.
        /// </summary>
        private static SharedSourceImage CreateImage(string sharedSource, double width, double height)
        {
            var image = new SharedSourceImage();
            image.SetValue(SharedSourceImage.SharedSourceProperty, sharedSource);
            image.WidthRequest = width;
            image.HeightRequest = height;
            image.Fill = Forms9Patch.Fill.Fill;
            return image;
        }

        private static ParameterTitleView CreateParameterTitle(string title, string iconSource, double iconWidth, double iconHeight)
        {
            // The icon is a new image on each call, sized through CreateImage, so the numbers are
            // its drawn size; the Niederschlag icon, for example, is drawn at 25 by 22.
            var titleView = new ParameterTitleView();
            titleView.SetValue(ParameterTitleView.TitleProperty, title);
            titleView.SetValue(ParameterTitleView.IconProperty, CreateImage(iconSource, iconWidth, iconHeight));
            return titleView;
        }

        /// <summary>
        /// The margin is set below the title only; section headings pass 10, and the feedback
        /// heading passes 50 to leave more room above its cards.
        /// </summary>
        private Label CreateTitleLabel(string text, double bottomMargin)
        {
            return new Label
            {
                Text = text,
                Style = (Style)FindResource("LabelTitleStyle"),
                Margin = new Thickness(0, 0, 0, bottomMargin)
            };
        }

        /// <summary>
        /// "FlowStyle" is the local style, which adds a 25-unit horizontal margin to the app's
        /// FlowTextRegularStyle, so every paragraph is inset the same way.
        /// </summary>
        private Label CreateFlowLabel(string text)
        {
            return new Label
            {
                Style = (Style)FindResource("FlowStyle"),
                Text = text
            };
        }

        /// <summary>
        /// Each call creates a new ContentView over the shared template; the template's factory
        /// builds a fresh 4-unit gradient strip every time it is applied.
        /// </summary>
        private ContentView CreateHeaderShadow()
        {
            return new ContentView
            {
                ControlTemplate = (ControlTemplate)FindResource("HeaderShadowControlTemplate")
            };
        }

        /// <summary>
        /// The unit is passed with its leading space and drawn at font size 8 after a full-size
        /// "1", so the two calls produce "1 mm" and "1 cm" under the rain and snow icons.
        /// </summary>
        private Label CreateAmountLabel(string unit)
        {
            return new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)FindResource("LabelRegular"),
                TextColor = Color.FromHex("#5A8A9B"),
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = "1" },
                        new Span { Text = unit, FontSize = 8 }
                    }
                }
            };
        }

        /// <summary>
        /// The button shares the grid cell with the icon and label and is added after them, so it
        /// lies on top and takes taps anywhere on the 60-unit card.
        /// </summary>
        private Xamarin.Forms.PancakeView.PancakeView CreateContactCard(View icon, Label label, Button button, Thickness margin)
        {
            return new Xamarin.Forms.PancakeView.PancakeView
            {
                CornerRadius = new CornerRadius(7),
                Border = new Xamarin.Forms.PancakeView.Border
                {
                    Color = (Color)FindResource("MR Black"),
                    Thickness = 1
                },
                Margin = margin,
                HeightRequest = 60,
                Content = new Grid
                {
                    Children =
                    {
                        new StackLayout
                        {
                            // The icon and label sit centred side by side, while the button added
                            // after the stack fills the whole cell above them.
                            Orientation = StackOrientation.Horizontal,
                            HorizontalOptions = LayoutOptions.Center,
                            Spacing = 10,
                            Children = { icon, label }
                        },
                        button
                    }
                }
            };
        }
    }
}
