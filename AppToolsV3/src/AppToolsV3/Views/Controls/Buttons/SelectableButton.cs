/*
 * Wraps a centred, tail-truncating label in a rounded Frame. One UpdateLook method derives the
 * label font, text colour, frame fill and border from four bool properties. Each of those
 * properties' change callbacks calls UpdateLook, and the constructor calls it once more. Text goes
 * straight to the label. A tap runs Command only when the view is enabled and the command can
 * execute.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace AppToolsV3.Views.Controls.Buttons
{
    /// <summary>
    /// A caption on a rounded field that runs Command when tapped. Selected: white field with
    /// green (or black) text; otherwise white text on a transparent or dark field.
    /// </summary>
    public class SelectableButton : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SelectableButton), null,
            propertyChanged: (b, o, n) => ((SelectableButton)b)._label.Text = (string)n);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(SelectableButton), null);
        /// <summary>
        /// All four look properties share UpdateLook, which rereads every value each time, so the
        /// order in which bindings set them makes no difference to the result.
        /// </summary>
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(SelectableButton), false,
            propertyChanged: (b, o, n) => ((SelectableButton)b).UpdateLook());
        public static readonly BindableProperty UseBlackTextColorProperty = BindableProperty.Create(nameof(UseBlackTextColor), typeof(bool), typeof(SelectableButton), false,
            propertyChanged: (b, o, n) => ((SelectableButton)b).UpdateLook());
        public static readonly BindableProperty UseIntransparentBackgroundProperty = BindableProperty.Create(nameof(UseIntransparentBackground), typeof(bool), typeof(SelectableButton), false,
            propertyChanged: (b, o, n) => ((SelectableButton)b).UpdateLook());
        public static readonly BindableProperty HasBorderProperty = BindableProperty.Create(nameof(HasBorder), typeof(bool), typeof(SelectableButton), false,
            propertyChanged: (b, o, n) => ((SelectableButton)b).UpdateLook());

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public bool IsSelected { get => (bool)GetValue(IsSelectedProperty); set => SetValue(IsSelectedProperty, value); }
        public bool UseBlackTextColor { get => (bool)GetValue(UseBlackTextColorProperty); set => SetValue(UseBlackTextColorProperty, value); }
        public bool UseIntransparentBackground { get => (bool)GetValue(UseIntransparentBackgroundProperty); set => SetValue(UseIntransparentBackgroundProperty, value); }
        public bool HasBorder { get => (bool)GetValue(HasBorderProperty); set => SetValue(HasBorderProperty, value); }

        readonly Label _label = new Label
        {
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center,
            FontSize = 15,
            LineBreakMode = LineBreakMode.TailTruncation
        };

        readonly Frame _frame;

        public SelectableButton()
        {
            // An instance field initializer cannot refer to another instance field such as _label,
            // so the frame is built here in the constructor.
            _frame = new Frame { CornerRadius = 20, HasShadow = false, Padding = new Thickness(10, 8), Content = _label };
            Content = _frame;
            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    // A disabled view, a null Command or a false CanExecute all make the tap do
                    // nothing; there is no separate event to observe taps.
                    if (IsEnabled && (Command?.CanExecute(null) ?? false))
                        Command.Execute(null);
                })
            });
            // Needed because defaults never fire the change callbacks: without it the label would
            // have no font family or colour set. With all four properties false, this gives white
            // regular text on a transparent field with a transparent border.
            UpdateLook();
        }

        void UpdateLook()
        {
            _label.FontFamily = IsSelected ? StaticValues.LatoBlack : StaticValues.LatoRegular;
            // Example: selected with UseBlackTextColor false gives black-weight MRGreen text on
            // white, while unselected with UseIntransparentBackground true gives white regular
            // text on MRBlack. UseBlackTextColor only matters when selected, and
            // UseIntransparentBackground only when unselected.
            _label.TextColor = IsSelected ? (UseBlackTextColor ? StaticValues.MRBlack : StaticValues.MRGreen) : Color.White;
            _frame.BackgroundColor = IsSelected ? Color.White : (UseIntransparentBackground ? StaticValues.MRBlack : Color.Transparent);
            _frame.BorderColor = HasBorder ? Color.White : Color.Transparent;
        }
    }
}
