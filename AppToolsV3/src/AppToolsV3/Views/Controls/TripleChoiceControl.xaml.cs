/*
 * A three-option selector view that copies its bindable captions onto three child buttons, writes
 * the caption of a tapped button into the two-way ChosenText, and marks the button whose caption
 * equals ChosenText. Each bindable property change arrives in OnPropertyChanged, which pushes the
 * new value down to the children. Per-button enabled flags only take effect while the whole
 * control is enabled. Disabling the control turns all three buttons off, and enabling it again
 * restores each button's own flag.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppToolsV3.Views.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TripleChoiceControl : ContentView
	{
        public static readonly BindableProperty FirstTextProperty = BindableProperty.Create(nameof(FirstText), typeof(string), typeof(TripleChoiceControl), null, BindingMode.OneWay);
        public static readonly BindableProperty SecondTextProperty = BindableProperty.Create(nameof(SecondText), typeof(string), typeof(TripleChoiceControl), null, BindingMode.OneWay);
        public static readonly BindableProperty ThirdTextProperty = BindableProperty.Create(nameof(ThirdText), typeof(string), typeof(TripleChoiceControl), null, BindingMode.OneWay);
        /// <summary>
        /// ChosenText binds two-way by default, so a tap updates the bound source without the page
        /// asking for it.
        /// </summary>
        public static readonly BindableProperty ChosenTextProperty = BindableProperty.Create(nameof(ChosenText), typeof(string), typeof(TripleChoiceControl), defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// The per-button flags default to true, so all three buttons start usable unless a flag is
        /// bound to false.
        /// </summary>
        public static readonly BindableProperty IsFirstEnabledProperty = BindableProperty.Create(nameof(IsFirstEnabled), typeof(bool), typeof(TripleChoiceControl), true, BindingMode.OneWay);
        public static readonly BindableProperty IsSecondEnabledProperty = BindableProperty.Create(nameof(IsSecondEnabled), typeof(bool), typeof(TripleChoiceControl), true, BindingMode.OneWay);
        public static readonly BindableProperty IsThirdEnabledProperty = BindableProperty.Create(nameof(IsThirdEnabled), typeof(bool), typeof(TripleChoiceControl), true, BindingMode.OneWay);
        public static readonly BindableProperty UseBlackTextColorProperty = BindableProperty.Create(nameof(UseBlackTextColor), typeof(bool), typeof(TripleChoiceControl), false, BindingMode.OneWay);

        public string FirstText { get => (string)GetValue(FirstTextProperty); set => SetValue(FirstTextProperty, value); }
        public string SecondText { get => (string)GetValue(SecondTextProperty); set => SetValue(SecondTextProperty, value); }
        public string ThirdText { get => (string)GetValue(ThirdTextProperty); set => SetValue(ThirdTextProperty, value); }
        public string ChosenText { get => (string)GetValue(ChosenTextProperty); set => SetValue(ChosenTextProperty, value); }
        public bool IsFirstEnabled { get => (bool)GetValue(IsFirstEnabledProperty); set => SetValue(IsFirstEnabledProperty, value); }
        public bool IsSecondEnabled { get => (bool)GetValue(IsSecondEnabledProperty); set => SetValue(IsSecondEnabledProperty, value); }
        public bool IsThirdEnabled { get => (bool)GetValue(IsThirdEnabledProperty); set => SetValue(IsThirdEnabledProperty, value); }
        public bool UseBlackTextColor { get => (bool)GetValue(UseBlackTextColorProperty); set => SetValue(UseBlackTextColorProperty, value); }

        public TripleChoiceControl ()
		{
			InitializeComponent ();
            // The commands are attached after InitializeComponent because the named children exist
            // only from then on. Each command stores the button's caption at tap time, so
            // ChosenText holds text, not a position. Setting it raises the ChosenText case below,
            // which moves the selection mark.
            First.Command = new Command(() => ChosenText = First.Text);
            Second.Command = new Command(() => ChosenText = Second.Text);
            Third.Command = new Command(() => ChosenText = Third.Text);
		}

        /// <summary>
        /// The inherited IsEnabled also passes through this method, which lets the switch combine
        /// it with the per-button flags.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
            {
                case nameof(FirstText):
                    // Changing a caption re-runs the selection, so a ChosenText set before the
                    // captions still marks its button.
                    First.Text = FirstText;
                    goto case nameof(ChosenText);
                
                case nameof(SecondText):
                    Second.Text = SecondText;
                    goto case nameof(ChosenText);

                case nameof(ThirdText):
                    Third.Text = ThirdText;
                    goto case nameof(ChosenText);

                case nameof(ChosenText):
                    // All marks are cleared first, so at most one button stays selected. The
                    // matches are tested in order, so if two captions are equal, say both "Yes",
                    // only First is marked. A ChosenText that matches no caption leaves every
                    // button unmarked.
                    First.IsSelected = Second.IsSelected = Third.IsSelected = false;
                    if (First.Text == ChosenText)
                        First.IsSelected = true;
                    else if (Second.Text == ChosenText)
                        Second.IsSelected = true;
                    else if (Third.Text == ChosenText)
                        Third.IsSelected = true;
                    break;

                case nameof(IsEnabled):
                    // Re-enabling the control restores each flag rather than forcing true. With
                    // IsSecondEnabled false, Second stays disabled.
                    if (IsEnabled)
                    {
                        First.IsEnabled = IsFirstEnabled;
                        Second.IsEnabled = IsSecondEnabled;
                        Third.IsEnabled = IsThirdEnabled;
                    }
                    else
                    {
                        First.IsEnabled = Second.IsEnabled = Third.IsEnabled = false;
                    }
                    break;

                case nameof(IsFirstEnabled):
                    // Without this guard, changing a flag while the control is disabled would
                    // re-enable that one button.
                    if (IsEnabled)
                        First.IsEnabled = IsFirstEnabled;
                    break;

                case nameof(IsSecondEnabled):
                    if (IsEnabled)
                        Second.IsEnabled = IsSecondEnabled;
                    break;

                case nameof(IsThirdEnabled):
                    if (IsEnabled)
                        Third.IsEnabled = IsThirdEnabled;
                    break;

                case nameof(UseBlackTextColor):
                    // A single flag sets the text colour choice for all three buttons at once.
                    First.UseBlackTextColor = Second.UseBlackTextColor = Third.UseBlackTextColor = UseBlackTextColor;
                    break;
            }
        }
    }
}
