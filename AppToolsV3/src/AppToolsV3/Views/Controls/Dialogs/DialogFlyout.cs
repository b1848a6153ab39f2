/*
 * Assembles a centred, rounded white card from an optional title icon, a slot for Body and a
 * two-column button grid. The card is given to the base flyout as InnerContent, with a fade
 * direction. Bindable-property callbacks route each value to its child view: icon sources set the
 * image and its visibility, and the first text goes to its label. The second text also decides
 * whether that button is shown and how many columns the first button spans. Each button is a
 * stacked icon and label; a tap on it raises its event and then starts closing the flyout.
 */
using System;
using AppToolsV3.Helpers.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace AppToolsV3.Views.Controls.Dialogs
{
    /// <summary>
    /// A flyout that shows a white card: optional title icon, the Body, and one or two buttons
    /// (icon and text). The second button is shown only when it has a text. A tap raises the
    /// button's event and closes the dialog.
    /// </summary>
    public class DialogFlyout : FlyoutControl
    {
        /// <summary>
        /// Body replaces the content of the _body slot. Setting it to null empties the slot but
        /// leaves the slot in the card's stack.
        /// </summary>
        public static readonly BindableProperty BodyProperty = BindableProperty.Create(nameof(Body), typeof(View), typeof(DialogFlyout), null,
            propertyChanged: (b, o, n) => ((DialogFlyout)b)._body.Content = (View)n);
        /// <summary>
        /// The three icon properties share UpdateIcon, which also controls visibility. The title
        /// image and both button images start hidden and appear only once a source arrives.
        /// </summary>
        public static readonly BindableProperty TitleIconSourceProperty = BindableProperty.Create(nameof(TitleIconSource), typeof(string), typeof(DialogFlyout), null,
            propertyChanged: (b, o, n) => ((DialogFlyout)b).UpdateIcon(((DialogFlyout)b)._titleIcon, (string)n));
        public static readonly BindableProperty FirstButtonIconSourceProperty = BindableProperty.Create(nameof(FirstButtonIconSource), typeof(string), typeof(DialogFlyout), null,
            propertyChanged: (b, o, n) => ((DialogFlyout)b).UpdateIcon(((DialogFlyout)b)._firstIcon, (string)n));
        public static readonly BindableProperty SecondButtonIconSourceProperty = BindableProperty.Create(nameof(SecondButtonIconSource), typeof(string), typeof(DialogFlyout), null,
            propertyChanged: (b, o, n) => ((DialogFlyout)b).UpdateIcon(((DialogFlyout)b)._secondIcon, (string)n));
        /// <summary>
        /// The first button has no visibility rule of its own: it is shown even while its text is
        /// null.
        /// </summary>
        public static readonly BindableProperty FirstButtonTextProperty = BindableProperty.Create(nameof(FirstButtonText), typeof(string), typeof(DialogFlyout), null,
            propertyChanged: (b, o, n) => ((DialogFlyout)b)._firstLabel.Text = (string)n);
        public static readonly BindableProperty SecondButtonTextProperty = BindableProperty.Create(nameof(SecondButtonText), typeof(string), typeof(DialogFlyout), null,
            propertyChanged: (b, o, n) => ((DialogFlyout)b).UpdateSecondButton());

        public View Body { get => (View)GetValue(BodyProperty); set => SetValue(BodyProperty, value); }
        public string TitleIconSource { get => (string)GetValue(TitleIconSourceProperty); set => SetValue(TitleIconSourceProperty, value); }
        public string FirstButtonIconSource { get => (string)GetValue(FirstButtonIconSourceProperty); set => SetValue(FirstButtonIconSourceProperty, value); }
        public string SecondButtonIconSource { get => (string)GetValue(SecondButtonIconSourceProperty); set => SetValue(SecondButtonIconSourceProperty, value); }
        public string FirstButtonText { get => (string)GetValue(FirstButtonTextProperty); set => SetValue(FirstButtonTextProperty, value); }
        public string SecondButtonText { get => (string)GetValue(SecondButtonTextProperty); set => SetValue(SecondButtonTextProperty, value); }

        public event EventHandler FirstButtonTapped;
        public event EventHandler SecondButtonTapped;

        readonly SharedSourceImage _titleIcon = new SharedSourceImage { WidthRequest = 80, HeightRequest = 80, HorizontalOptions = LayoutOptions.Center, IsVisible = false };
        readonly ContentView _body = new ContentView();
        readonly SharedSourceImage _firstIcon = CreateButtonIcon();
        readonly SharedSourceImage _secondIcon = CreateButtonIcon();
        readonly Label _firstLabel = CreateButtonLabel();
        readonly Label _secondLabel = CreateButtonLabel();
        readonly View _firstButton;
        readonly View _secondButton;

        public DialogFlyout(string name, Pages.Interfaces.IFlyoutPage flyoutPage) : base(name, flyoutPage)
        {
            Direction = Directions.Fade;

            // Each button gets a lambda that raises its own event, so the shared CreateButton
            // needs no knowledge of which button it is building.
            _firstButton = CreateButton(_firstIcon, _firstLabel, () => FirstButtonTapped?.Invoke(this, EventArgs.Empty));
            _secondButton = CreateButton(_secondIcon, _secondLabel, () => SecondButtonTapped?.Invoke(this, EventArgs.Empty));
            _secondButton.IsVisible = false;

            var buttons = new Grid { ColumnSpacing = 20 };
            buttons.ColumnDefinitions.Add(new ColumnDefinition());
            buttons.ColumnDefinitions.Add(new ColumnDefinition());
            buttons.Children.Add(_firstButton, 0, 0);
            buttons.Children.Add(_secondButton, 1, 0);
            // While the second button is hidden, the first spans both columns, so it centres
            // across the whole card width rather than in the left half.
            Grid.SetColumnSpan(_firstButton, 2);

            InnerContent = new PancakeView
            {
                BackgroundColor = Color.White,
                CornerRadius = new CornerRadius(20),
                Margin = new Thickness(20, 0),
                Padding = new Thickness(30, 40, 30, 30),
                VerticalOptions = LayoutOptions.Center,
                Content = new StackLayout
                {
                    Spacing = 20,
                    Children = { _titleIcon, _body, buttons }
                }
            };
        }

        void UpdateIcon(SharedSourceImage icon, string source)
        {
            icon.SharedSource = source;
            // Visibility follows the source directly: null hides the image, and any other value
            // shows it.
            icon.IsVisible = source != null;
        }

        void UpdateSecondButton()
        {
            _secondLabel.Text = SecondButtonText;
            _secondButton.IsVisible = SecondButtonText != null;
            // Example: setting SecondButtonText to "Cancel" shows the second button and gives each
            // button one of the two equal columns. Setting it back to null hides the second button
            // and returns a span of 2 to the first.
            Grid.SetColumnSpan(_firstButton, SecondButtonText != null ? 1 : 2);
        }

        View CreateButton(SharedSourceImage icon, Label label, Action raiseTapped)
        {
            var button = new StackLayout
            {
                Spacing = 8,
                HorizontalOptions = LayoutOptions.Center,
                Children = { icon, label }
            };
            button.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    // The event handlers run first and see the dialog still open. CloseAsync is
                    // started without awaiting it, so the tap command returns right away.
                    raiseTapped();
                    this.CloseAsync();
                })
            });
            return button;
        }

        /// <summary>
        /// Created hidden, so a button whose icon source is never set shows only its label.
        /// </summary>
        static SharedSourceImage CreateButtonIcon() => new SharedSourceImage { WidthRequest = 50, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center, IsVisible = false };

        /// <summary>
        /// Word wrap rather than truncation, so a long button text adds lines and grows the card's
        /// height.
        /// </summary>
        static Label CreateButtonLabel() => new Label
        {
            HorizontalTextAlignment = TextAlignment.Center,
            TextColor = Color.Black,
            FontSize = 14,
            LineBreakMode = LineBreakMode.WordWrap
        };
    }
}
