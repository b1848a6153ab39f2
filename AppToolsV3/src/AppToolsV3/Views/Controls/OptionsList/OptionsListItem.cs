/*
 * Builds one options-list row as a five-column grid: an auto-width star, a stretching title and
 * subtitle stack, then auto-width warning, edit and check icons. Bindable-property callbacks only
 * change text, visibility or the check image. The grid's tap recognizer changes IsChecked through
 * Toggle, and IsChecked binds two-way by default, so a tap flows back to the bound value. The
 * warning and edit icons have their own recognizers that run their commands through Run.
 * OptionsListCollectionItem reuses the row with a bold title, OptionsListHelpItem is a tappable
 * label, and BgBlurFlyoutView is an input-transparent backdrop.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace AppToolsV3.Views.Controls.OptionsList
{
    /// <summary>
    /// One row of an options list: favourite star, title and subtitle, optional warning and edit
    /// icons, and a check mark. Tapping the row toggles IsChecked; a checked row only unchecks when
    /// IsAllowUncheck is set.
    /// </summary>
    public class OptionsListItem : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(OptionsListItem), null,
            propertyChanged: (b, o, n) => ((OptionsListItem)b)._title.Text = (string)n);
        public static readonly BindableProperty SubtitleProperty = BindableProperty.Create(nameof(Subtitle), typeof(string), typeof(OptionsListItem), null,
            propertyChanged: (b, o, n) => ((OptionsListItem)b).UpdateSubtitle());
        /// <summary>
        /// The TwoWay default mode means a tap that changes IsChecked is written back to the
        /// binding source even when the binding names no mode.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(OptionsListItem), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((OptionsListItem)b).UpdateCheck());
        public static readonly BindableProperty IsFavoriteProperty = BindableProperty.Create(nameof(IsFavorite), typeof(bool), typeof(OptionsListItem), false,
            propertyChanged: (b, o, n) => ((OptionsListItem)b)._favorite.IsVisible = (bool)n);
        /// <summary>
        /// Has no change callback because only Toggle reads it, at tap time. Turning it off does
        /// not uncheck a row that is already checked.
        /// </summary>
        public static readonly BindableProperty IsAllowUncheckProperty = BindableProperty.Create(nameof(IsAllowUncheck), typeof(bool), typeof(OptionsListItem), false);
        public static readonly BindableProperty IsShowWarningProperty = BindableProperty.Create(nameof(IsShowWarning), typeof(bool), typeof(OptionsListItem), false,
            propertyChanged: (b, o, n) => ((OptionsListItem)b)._warning.IsVisible = (bool)n);
        public static readonly BindableProperty WarningClickedCommandProperty = BindableProperty.Create(nameof(WarningClickedCommand), typeof(ICommand), typeof(OptionsListItem), null);
        public static readonly BindableProperty HasEditButtonProperty = BindableProperty.Create(nameof(HasEditButton), typeof(bool), typeof(OptionsListItem), false,
            propertyChanged: (b, o, n) => ((OptionsListItem)b)._edit.IsVisible = (bool)n);
        public static readonly BindableProperty EditCommandProperty = BindableProperty.Create(nameof(EditCommand), typeof(ICommand), typeof(OptionsListItem), null);

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public string Subtitle { get => (string)GetValue(SubtitleProperty); set => SetValue(SubtitleProperty, value); }
        public bool IsChecked { get => (bool)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        public bool IsFavorite { get => (bool)GetValue(IsFavoriteProperty); set => SetValue(IsFavoriteProperty, value); }
        public bool IsAllowUncheck { get => (bool)GetValue(IsAllowUncheckProperty); set => SetValue(IsAllowUncheckProperty, value); }
        public bool IsShowWarning { get => (bool)GetValue(IsShowWarningProperty); set => SetValue(IsShowWarningProperty, value); }
        public ICommand WarningClickedCommand { get => (ICommand)GetValue(WarningClickedCommandProperty); set => SetValue(WarningClickedCommandProperty, value); }
        public bool HasEditButton { get => (bool)GetValue(HasEditButtonProperty); set => SetValue(HasEditButtonProperty, value); }
        public ICommand EditCommand { get => (ICommand)GetValue(EditCommandProperty); set => SetValue(EditCommandProperty, value); }

        /// <summary>
        /// Protected, not private, so OptionsListCollectionItem can make it bold.
        /// </summary>
        protected readonly Label _title = new Label { FontSize = 16, LineBreakMode = LineBreakMode.TailTruncation, TextColor = Color.FromHex("#293D4F") };
        readonly Label _subtitle = new Label { FontSize = 12, LineBreakMode = LineBreakMode.TailTruncation, TextColor = Color.FromHex("#707070"), IsVisible = false };
        readonly SharedSourceImage _favorite = Icon("AppToolsV3.Resources.Svg.star_green.svg", 18);
        readonly SharedSourceImage _warning = Icon("AppToolsV3.Resources.Svg.exclamation_white_red.svg", 26);
        readonly SharedSourceImage _edit = Icon("AppToolsV3.Resources.Svg.edit_white_black.svg", 26);
        /// <summary>
        /// Starts on the empty gray check, matching IsChecked's default false, because UpdateCheck
        /// never runs for an unset default.
        /// </summary>
        readonly SharedSourceImage _check = Icon("AppToolsV3.Resources.Svg.check_empty_gray.svg", 26);

        public OptionsListItem()
        {
            // Icon creates every image hidden; the check is the one part that must always show, so
            // it is switched on here.
            _check.IsVisible = true;
            // Both icons run their commands through Run, so a null command or a false CanExecute
            // turns a tap on them into nothing.
            _warning.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Run(WarningClickedCommand)) });
            _edit.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Run(EditCommand)) });

            var grid = new Grid { Padding = new Thickness(15, 0), ColumnSpacing = 12 };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // The title column is the only star-sized column. It takes the width the auto columns
            // leave, which is where the title's tail truncation applies.
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.Children.Add(_favorite, 0, 0);
            grid.Children.Add(new StackLayout { Spacing = 2, VerticalOptions = LayoutOptions.Center, Children = { _title, _subtitle } }, 1, 0);
            grid.Children.Add(_warning, 2, 0);
            grid.Children.Add(_edit, 3, 0);
            grid.Children.Add(_check, 4, 0);
            // The toggle recognizer sits on the grid, so the whole row, including its 15-unit side
            // padding, is the tap target.
            grid.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Toggle) });
            Content = grid;
        }

        void Toggle()
        {
            // Example: tapping an unchecked row checks it. Tapping a checked row leaves it checked
            // unless IsAllowUncheck is true, in which case it unchecks.
            if (!IsChecked)
                IsChecked = true;
            else if (IsAllowUncheck)
                IsChecked = false;
        }

        void UpdateCheck()
        {
            // Only the image source changes; the check icon stays visible in both states.
            _check.SharedSource = IsChecked ? "AppToolsV3.Resources.Svg.check_green.svg" : "AppToolsV3.Resources.Svg.check_empty_gray.svg";
        }

        void UpdateSubtitle()
        {
            _subtitle.Text = Subtitle;
            // An empty subtitle hides the label just as null does, so the title stands alone in
            // the stack.
            _subtitle.IsVisible = !string.IsNullOrEmpty(Subtitle);
        }

        static void Run(ICommand command)
        {
            // Commands are always run with a null parameter.
            if (command?.CanExecute(null) ?? false)
                command.Execute(null);
        }

        /// <summary>
        /// Every icon is created hidden; visibility is then driven by its bool property, or by the
        /// constructor for the check.
        /// </summary>
        static SharedSourceImage Icon(string source, double size) => new SharedSourceImage
        {
            SharedSource = source,
            WidthRequest = size,
            HeightRequest = size,
            VerticalOptions = LayoutOptions.Center,
            IsVisible = false
        };
    }

    /// <summary>
    /// A collection ("Mischung") row: like an option row, with the title in bold.
    /// </summary>
    public class OptionsListCollectionItem : OptionsListItem
    {
        public OptionsListCollectionItem()
        {
            // Bold title is the only difference from a normal option row.
            _title.FontAttributes = FontAttributes.Bold;
        }
    }

    /// <summary>
    /// The info row at the end of an options list; a tap runs Command.
    /// </summary>
    public class OptionsListHelpItem : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(OptionsListHelpItem), null,
            propertyChanged: (b, o, n) => ((OptionsListHelpItem)b)._label.Text = (string)n);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(OptionsListHelpItem), null);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        readonly Label _label = new Label { FontSize = 14, TextColor = Color.FromHex("#707070"), VerticalTextAlignment = TextAlignment.Center, LineBreakMode = LineBreakMode.WordWrap };

        public OptionsListHelpItem()
        {
            Padding = new Thickness(15, 0);
            Content = _label;
            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    // Same guard as Run in the option row: a null Command or a false CanExecute
                    // makes the tap do nothing.
                    if (Command?.CanExecute(null) ?? false)
                        Command.Execute(null);
                })
            });
        }
    }

    /// <summary>
    /// The light, nearly opaque backdrop behind an options list.
    /// </summary>
    public class BgBlurFlyoutView : BoxView
    {
        public BgBlurFlyoutView()
        {
            BackgroundColor = Color.FromHex("#F2FFFFFF");
            // The backdrop lets taps pass through to the views beneath instead of catching them.
            InputTransparent = true;
        }
    }
}
