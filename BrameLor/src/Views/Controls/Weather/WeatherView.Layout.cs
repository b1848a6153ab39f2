/*
 * Builds the weather view's whole visual tree in code instead of XAML. All layers go into a
 * single-cell main grid: a header image, two place controls, a sayings view, two ad overlays, the
 * vertical scroll view with the diagrams, a fixed header frame and two status circles. Two
 * navigation grids, one for the scrolling header and one for the fixed header, are made by the
 * same helper and share the left and right click handlers. Every horizontal diagram strip is an
 * SKCanvasView inside a scroll view reporting to ScrollView_Scrolled. Labels take their styles
 * from the application's resource dictionary.
 */
using System;
using AppToolsV3.Logging;
using AppToolsV3.Views.Interfaces;
using BrameLor.Models;
using BrameLor.Views.Controls.Loading;
using BrameLor.Views.Controls.Offline;
using BrameLor.Views.Controls.Weather.Banner;
using BrameLor.Views.Controls.Werbung;
using SkiaSharp.Views.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SharedSourceImage = AppToolsV3.Views.Controls.SharedSourceImage;

namespace BrameLor.Views.Controls.Weather
{
    public partial class WeatherView : ContentView, IDisposableView
    {
        // The elements that InitializeComponent builds.
        private Grid GridMain;
        private SharedSourceImage HeaderImage;
        /// <summary>
        /// Disabled; its ScrollPosition is bound one-way to OrteControlTop's, so it follows the top
        /// control's scrolling.
        /// </summary>
        private OrteControl OrteControlBottom;
        /// <summary>
        /// Nearly transparent and placed above the scroll view, so it sits over the lower control
        /// it drives.
        /// </summary>
        private OrteControl OrteControlTop;
        private SpruecheView SpruecheView;
        private ContentView WerbungView1;
        private ContentView WerbungView2;
        private ScrollView ParallaxScroll;
        private StackLayout StackLayoutContent;
        private Grid GridHeader;
        private BoxView BoxViewHeaderSpace;
        private Grid GridScrollHeaderNavigation;
        private Label LblTag;
        private Label LblOrt;
        private Grid GridBtnLeft2;
        private Grid GridBtnRight2;
        private ScrollView Head_Scroll2;
        private SKCanvasView cHead2;
        private StackLayout GridDiagrams;
        private Grid Overview_Background;
        private ScrollView Overview_Scroll;
        private SKCanvasView cOverview;
        private Grid GridDayInfo;
        private Label LblSonnenaufgang;
        private Label LblSonnenuntergang;
        private SharedSourceImage IconMondphase;
        private Label LblMondphase;
        private StackLayout StackLayoutNiederschlag;
        private ScrollView Niederschlag_Scroll;
        private SKCanvasView cNiederschlag;
        private StackLayout StackLayoutTemperatur;
        private ScrollView Temp_Scroll;
        private SKCanvasView cTemp;
        /// <summary>
        /// Overlay drawn on top of the temperature strip; InputTransparent lets swipes reach
        /// Temp_Scroll beneath it.
        /// </summary>
        private SKCanvasView cTempOver;
        private StackLayout StackLayoutWind;
        private ScrollView Wind_Scroll;
        private SKCanvasView cWind;
        private SKCanvasView cWindOver;
        private StackLayout StackLayoutLuftfeuchte;
        private ScrollView Feucht_Scroll;
        private SKCanvasView cFeucht;
        private StackLayout StackLayoutLuftdruck;
        private ScrollView Druck_Scroll;
        private SKCanvasView cDruck;
        private NoInternetBanner NoInternetBanner;
        private LoadingFailedBanner LoadingFailedBanner;
        /// <summary>
        /// Fixed header frame; it starts shifted 210 units up, above its resting spot.
        /// </summary>
        private Frame xHead;
        private Label LblTag2;
        private Label LblOrt2;
        private Grid GridBtnLeft;
        private Grid GridBtnRight;
        private ScrollView Head_Scroll;
        private SKCanvasView cHead;
        private NoInternetCircle NoInternetCircle;
        private LoadingCircle LoadingCircle;

        /// <summary>
        /// Must run before any named field is used, because it assigns all of them. Children of
        /// GridMain share one cell, so the order they are added sets the stacking: later children
        /// are drawn on top. The bindings "WerbungOverlayVm", "HasWerbung" and "HelpCommand"
        /// resolve against the view's inherited BindingContext.
        /// </summary>
        private void InitializeComponent()
        {
            GridMain = new Grid();

            HeaderImage = new SharedSourceImage
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End
            };
            HeaderImage.SetValue(Forms9Patch.Image.FillProperty, Forms9Patch.Fill.AspectFill);

            OrteControlBottom = new OrteControl
            {
                VerticalOptions = LayoutOptions.Start,
                IsEnabled = false
            };

            this.SpruecheView = new SpruecheView
            {
                Margin = new Thickness(0, 30, 0, 0)
            };

            var werbungOverlay1 = new WerbungOverlay();
            werbungOverlay1.SetBinding(BindableObject.BindingContextProperty, "WerbungOverlayVm");
            WerbungView1 = new ContentView
            {
                InputTransparent = true,
                Content = werbungOverlay1
            };
            WerbungView1.SetBinding(VisualElement.IsVisibleProperty, "HasWerbung");

            // Scrollable header area
            var bogenImage = CreateImage("BrameLor.Resources.Svg.Wetter.bogen_white.svg", 164, 40);
            bogenImage.HorizontalOptions = LayoutOptions.Center;
            bogenImage.VerticalOptions = LayoutOptions.Start;

            var headerBackground = new BoxView
            {
                BackgroundColor = Color.White,
                CornerRadius = new CornerRadius(10, 10, 0, 0),
                Margin = new Thickness(0, 20, 0, 0)
            };

            BoxViewHeaderSpace = new BoxView { HeightRequest = 10 };

            var pfeilImage = CreateImage("BrameLor.Resources.Svg.Wetter.pfeil_black.svg", 22, 8);
            pfeilImage.HorizontalOptions = LayoutOptions.Center;
            pfeilImage.SetValue(Forms9Patch.Image.FillProperty, Forms9Patch.Fill.Fill);
            pfeilImage.Margin = new Thickness(0, 0, 0, 9);

            Label lblTag;
            Label lblOrt;
            Grid gridBtnLeft2;
            Grid gridBtnRight2;
            GridScrollHeaderNavigation = CreateNavigationGrid(out lblTag, out lblOrt, out gridBtnLeft2, out gridBtnRight2);
            LblTag = lblTag;
            LblOrt = lblOrt;
            GridBtnLeft2 = gridBtnLeft2;
            GridBtnRight2 = gridBtnRight2;

            cHead2 = new SKCanvasView();
            Head_Scroll2 = CreateDiagramScroll(cHead2);

            var headerStack = new StackLayout { Spacing = 0 };
            headerStack.Children.Add(BoxViewHeaderSpace);
            headerStack.Children.Add(pfeilImage);
            headerStack.Children.Add(GridScrollHeaderNavigation);
            headerStack.Children.Add(Head_Scroll2);

            GridHeader = new Grid();
            GridHeader.Children.Add(bogenImage);
            GridHeader.Children.Add(headerBackground);
            GridHeader.Children.Add(headerStack);

            // Overview
            cOverview = new SKCanvasView { HeightRequest = 100 };
            var overviewStack = new StackLayout();
            overviewStack.Children.Add(cOverview);
            Overview_Scroll = CreateDiagramScroll(overviewStack);
            Overview_Background = new Grid { BackgroundColor = Color.FromRgb(41, 61, 79) };
            Overview_Background.Children.Add(Overview_Scroll);

            // Day info
            var sonnenaufgangImage = CreateImage("BrameLor.Resources.Png.icon_sonnenaufgang.png", 48, 31);
            sonnenaufgangImage.VerticalOptions = LayoutOptions.End;
            sonnenaufgangImage.SetValue(Forms9Patch.Image.FillProperty, Forms9Patch.Fill.Fill);
            LblSonnenaufgang = CreateDayInfoLabel(new Thickness(0, 7.5, 0, 0));
            var sonnenaufgangStack = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
            Grid.SetColumn(sonnenaufgangStack, 0);
            sonnenaufgangStack.Children.Add(sonnenaufgangImage);
            sonnenaufgangStack.Children.Add(LblSonnenaufgang);

            var sonnenuntergangImage = CreateImage("BrameLor.Resources.Png.icon_sonnenuntergang.png", 48, 31);
            sonnenuntergangImage.VerticalOptions = LayoutOptions.End;
            sonnenuntergangImage.SetValue(Forms9Patch.Image.FillProperty, Forms9Patch.Fill.Fill);
            LblSonnenuntergang = CreateDayInfoLabel(new Thickness(-5, 7.5, 0, 0));
            var sonnenuntergangStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0
            };
            Grid.SetColumn(sonnenuntergangStack, 1);
            sonnenuntergangStack.Children.Add(sonnenuntergangImage);
            sonnenuntergangStack.Children.Add(LblSonnenuntergang);

            IconMondphase = new SharedSourceImage
            {
                WidthRequest = 50,
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(-20)
            };
            IconMondphase.SetValue(Forms9Patch.Image.FillProperty, Forms9Patch.Fill.Fill);
            var mondphaseContainer = new ContentView
            {
                WidthRequest = 20,
                HeightRequest = 20,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Content = IconMondphase
            };
            LblMondphase = CreateDayInfoLabel(new Thickness(0, 7.5, 0, 0));
            LblMondphase.TranslationY = -5;
            var mondphaseStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                TranslationY = 5
            };
            Grid.SetColumn(mondphaseStack, 2);
            mondphaseStack.Children.Add(mondphaseContainer);
            mondphaseStack.Children.Add(LblMondphase);

            GridDayInfo = new Grid
            {
                Padding = new Thickness(24, 12),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            GridDayInfo.Children.Add(sonnenaufgangStack);
            GridDayInfo.Children.Add(sonnenuntergangStack);
            GridDayInfo.Children.Add(mondphaseStack);

            // Niederschlag
            cNiederschlag = new SKCanvasView { HeightRequest = 100 };
            var niederschlagGrid = new Grid();
            niederschlagGrid.Children.Add(cNiederschlag);
            Niederschlag_Scroll = CreateDiagramScroll(niederschlagGrid);
            StackLayoutNiederschlag = new StackLayout { Spacing = 0 };
            StackLayoutNiederschlag.Children.Add(CreateHeader("Niederschlag", 13, "WetterApp.Draw.Resources.Svg.Header.icon_niederschlag.svg", 17, 16));
            StackLayoutNiederschlag.Children.Add(Niederschlag_Scroll);

            // Temperatur
            cTemp = new SKCanvasView { HeightRequest = 100 };
            Temp_Scroll = CreateDiagramScroll(cTemp);
            cTempOver = new SKCanvasView { HeightRequest = 100, InputTransparent = true };
            var tempGrid = new Grid();
            tempGrid.Children.Add(Temp_Scroll);
            tempGrid.Children.Add(cTempOver);
            StackLayoutTemperatur = new StackLayout { Spacing = 0 };
            StackLayoutTemperatur.Children.Add(CreateHeader("Temperatur", 30, "WetterApp.Draw.Resources.Svg.Header.icon_temperatur.svg", 9, 19));
            StackLayoutTemperatur.Children.Add(tempGrid);

            // Wind
            cWind = new SKCanvasView { HeightRequest = 100 };
            Wind_Scroll = CreateDiagramScroll(cWind);
            cWindOver = new SKCanvasView { HeightRequest = 100, InputTransparent = true };
            var windGrid = new Grid();
            windGrid.Children.Add(Wind_Scroll);
            windGrid.Children.Add(cWindOver);
            StackLayoutWind = new StackLayout { Spacing = 0 };
            StackLayoutWind.Children.Add(CreateHeader("Wind", 30, "WetterApp.Draw.Resources.Svg.Header.icon_wind.svg", 17, 14));
            StackLayoutWind.Children.Add(windGrid);

            // Luftfeuchte
            cFeucht = new SKCanvasView { HeightRequest = 100 };
            Feucht_Scroll = CreateDiagramScroll(cFeucht);
            StackLayoutLuftfeuchte = new StackLayout { Spacing = 0 };
            StackLayoutLuftfeuchte.Children.Add(CreateHeader("Luftfeuchte", 30, "WetterApp.Draw.Resources.Svg.Header.icon_luftfeuchte.svg", 12, 16));
            StackLayoutLuftfeuchte.Children.Add(Feucht_Scroll);

            // Luftdruck
            cDruck = new SKCanvasView { HeightRequest = 100 };
            Druck_Scroll = CreateDiagramScroll(cDruck);
            StackLayoutLuftdruck = new StackLayout { Spacing = 0 };
            StackLayoutLuftdruck.Children.Add(CreateHeader("Luftdruck", 30, "WetterApp.Draw.Resources.Svg.Header.icon_luftdruck.svg", 18, 18));
            StackLayoutLuftdruck.Children.Add(Druck_Scroll);

            GridDiagrams = new StackLayout { Spacing = 0 };
            GridDiagrams.Children.Add(Overview_Background);
            GridDiagrams.Children.Add(GridDayInfo);
            GridDiagrams.Children.Add(StackLayoutNiederschlag);
            GridDiagrams.Children.Add(StackLayoutTemperatur);
            GridDiagrams.Children.Add(StackLayoutWind);
            GridDiagrams.Children.Add(StackLayoutLuftfeuchte);
            GridDiagrams.Children.Add(StackLayoutLuftdruck);

            NoInternetBanner = new NoInternetBanner { IsVisible = false };
            LoadingFailedBanner = new LoadingFailedBanner { IsVisible = false };

            // Help button
            var helpImage = CreateImage("WetterApp.Draw.Resources.Svg.fragezeichen_white_black.svg", 65, 65);
            var helpButton = new Button { BackgroundColor = Color.Transparent };
            helpButton.SetBinding(Button.CommandProperty, "HelpCommand");
            var helpGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(30),
                WidthRequest = 65,
                HeightRequest = 65
            };
            helpGrid.Children.Add(helpImage);
            helpGrid.Children.Add(helpButton);

            var contentStack = new StackLayout
            {
                BackgroundColor = Color.White,
                Spacing = 0
            };
            contentStack.Children.Add(GridDiagrams);
            contentStack.Children.Add(NoInternetBanner);
            contentStack.Children.Add(LoadingFailedBanner);
            contentStack.Children.Add(helpGrid);

            StackLayoutContent = new StackLayout { Spacing = 0 };
            StackLayoutContent.Children.Add(GridHeader);
            StackLayoutContent.Children.Add(contentStack);

            ParallaxScroll = new ScrollView { Content = StackLayoutContent };
            ParallaxScroll.Scrolled += ParallaxScroll_Scrolled;
            ParallaxScroll.Effects.Add(new AppToolsV3.Views.Effects.NoBouncingForScrollViewEffect());

            var werbungOverlay2 = new WerbungOverlay();
            werbungOverlay2.SetBinding(BindableObject.BindingContextProperty, "WerbungOverlayVm");
            WerbungView2 = new ContentView
            {
                InputTransparent = true,
                CascadeInputTransparent = false,
                Opacity = 0,
                Content = werbungOverlay2
            };

            OrteControlTop = new OrteControl
            {
                VerticalOptions = LayoutOptions.Start,
                Opacity = 0.01
            };
            OrteControlBottom.SetBinding(OrteControl.ScrollPositionProperty, new Binding("ScrollPosition", source: OrteControlTop));

            // Fixed header
            Label lblTag2;
            Label lblOrt2;
            Grid gridBtnLeft;
            Grid gridBtnRight;
            var fixedNavigationGrid = CreateNavigationGrid(out lblTag2, out lblOrt2, out gridBtnLeft, out gridBtnRight);
            LblTag2 = lblTag2;
            LblOrt2 = lblOrt2;
            GridBtnLeft = gridBtnLeft;
            GridBtnRight = gridBtnRight;

            cHead = new SKCanvasView();
            Head_Scroll = CreateDiagramScroll(cHead);

            var fixedHeaderStack = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.End
            };
            fixedHeaderStack.Children.Add(fixedNavigationGrid);
            fixedHeaderStack.Children.Add(Head_Scroll);

            xHead = new Frame
            {
                BackgroundColor = Color.White,
                TranslationY = -210,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Fill,
                CornerRadius = 10,
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                HasShadow = true,
                Content = fixedHeaderStack
            };

            NoInternetCircle = new NoInternetCircle
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 6, 65),
                IsVisible = false
            };

            LoadingCircle = new LoadingCircle
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 6, 65),
                IsVisible = false
            };

            GridMain.Children.Add(HeaderImage);
            GridMain.Children.Add(OrteControlBottom);
            GridMain.Children.Add(this.SpruecheView);
            GridMain.Children.Add(WerbungView1);
            GridMain.Children.Add(ParallaxScroll);
            GridMain.Children.Add(WerbungView2);
            GridMain.Children.Add(OrteControlTop);
            GridMain.Children.Add(xHead);
            GridMain.Children.Add(NoInternetCircle);
            GridMain.Children.Add(LoadingCircle);

            SizeChanged += ContentView_SizeChanged;
            BackgroundColor = Color.White;
            Content = GridMain;
        }

        /// <summary>
        /// Returns the day and place labels and both arrow grids through out parameters, so each
        /// header copy holds its own controls. All three children share one cell: the labels are
        /// centered while the arrows sit at Start and End.
        /// </summary>
        private Grid CreateNavigationGrid(out Label dayLabel, out Label placeLabel, out Grid leftGrid, out Grid rightGrid)
        {
            dayLabel = CreateLabel("LabelBlack", 14);
            dayLabel.HorizontalTextAlignment = TextAlignment.Center;
            placeLabel = CreateLabel("LabelRegular", 14);
            placeLabel.HorizontalTextAlignment = TextAlignment.Center;

            var labelStack = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.Center
            };
            labelStack.Children.Add(dayLabel);
            labelStack.Children.Add(placeLabel);

            // Both header copies attach the same handlers, so an arrow in either header has the
            // same effect.
            leftGrid = CreateArrowGrid(LayoutOptions.Start, false, BtnLeft_Clicked);
            rightGrid = CreateArrowGrid(LayoutOptions.End, true, BtnRight_Clicked);

            var grid = new Grid
            {
                Padding = new Thickness(12, 0),
                HeightRequest = 52
            };
            grid.Children.Add(labelStack);
            grid.Children.Add(leftGrid);
            grid.Children.Add(rightGrid);
            return grid;
        }

        /// <summary>
        /// The transparent button is added after the arrow, so it lies on top and receives the
        /// taps. A right-pointing arrow is the same image turned 180 degrees.
        /// </summary>
        private static Grid CreateArrowGrid(LayoutOptions horizontalOptions, bool pointsRight, EventHandler clicked)
        {
            var arrow = CreateImage("BrameLor.Resources.Svg.Wetter.pfeil_kreis_black.svg", 32, 32);
            arrow.HorizontalOptions = LayoutOptions.Center;
            arrow.SetValue(Forms9Patch.Image.FillProperty, Forms9Patch.Fill.Fill);
            arrow.Margin = new Thickness(10);
            if (pointsRight)
                arrow.Rotation = 180;

            var button = new Button { BackgroundColor = Color.Transparent };
            button.Clicked += clicked;

            var grid = new Grid
            {
                HorizontalOptions = horizontalOptions,
                VerticalOptions = LayoutOptions.Center
            };
            grid.Children.Add(arrow);
            grid.Children.Add(button);
            return grid;
        }

        /// <summary>
        /// Every horizontal strip built here, including both header strips, raises the shared
        /// ScrollView_Scrolled handler, and none shows a scrollbar.
        /// </summary>
        private ScrollView CreateDiagramScroll(View content)
        {
            var scroll = new ScrollView
            {
                Orientation = ScrollOrientation.Horizontal,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                Content = content
            };
            scroll.Scrolled += ScrollView_Scrolled;
            return scroll;
        }

        /// <summary>
        /// The title and icon go through the bindable properties; the icon is a fresh
        /// SharedSourceImage for each header.
        /// </summary>
        private static ParameterTitleView CreateHeader(string title, double marginTop, string iconSource, double iconWidth, double iconHeight)
        {
            var header = new ParameterTitleView
            {
                Margin = new Thickness(0, marginTop, 0, 0),
                HorizontalOptions = LayoutOptions.Center
            };
            header.SetValue(ParameterTitleView.TitleProperty, title);
            header.SetValue(ParameterTitleView.IconProperty, CreateImage(iconSource, iconWidth, iconHeight));
            return header;
        }

        /// <summary>
        /// The source is an embedded resource path such as
        /// "BrameLor.Resources.Svg.Wetter.bogen_white.svg", assigned through SharedSourceProperty.
        /// </summary>
        private static SharedSourceImage CreateImage(string source, double width, double height)
        {
            var image = new SharedSourceImage
            {
                WidthRequest = width,
                HeightRequest = height
            };
            image.SetValue(SharedSourceImage.SharedSourceProperty, source);
            return image;
        }

        /// <summary>
        /// NoWrap keeps the sunrise, sunset and moon text on a single line within the Auto-width
        /// columns.
        /// </summary>
        private static Label CreateDayInfoLabel(Thickness margin)
        {
            var label = CreateLabel("LabelRegular", 16);
            label.VerticalTextAlignment = TextAlignment.Center;
            label.Margin = margin;
            label.LineBreakMode = LineBreakMode.NoWrap;
            return label;
        }

        /// <summary>
        /// FontSize is set after the style, so the local value overrides any size the style
        /// defines.
        /// </summary>
        private static Label CreateLabel(string styleKey, double fontSize)
        {
            var label = new Label { Style = GetStyle(styleKey) };
            label.FontSize = fontSize;
            return label;
        }

        /// <summary>
        /// Yields null when there is no current application, the key is absent, or the entry is not
        /// a Style; the label then keeps default styling.
        /// </summary>
        private static Style GetStyle(string key)
        {
            object value = null;
            if (Application.Current?.Resources != null)
                Application.Current.Resources.TryGetValue(key, out value);
            return value as Style;
        }
    }
}
