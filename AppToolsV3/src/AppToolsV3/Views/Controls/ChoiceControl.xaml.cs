/*
 * Two-option selector built from the two child items First and Second, which come from the XAML.
 * Tapping a child writes that child's text into ChosenText. ChosenText is the one value that
 * decides the selection. OnPropertyChanged is the single place that copies each bindable property
 * onto the children. It also works out which child shows as selected and tells listeners through
 * both the SelectionChanged event and SelectionChangedCommand. Selection is matched by comparing
 * strings, not by tracking which child was tapped.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace AppToolsV3.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChoiceControl : ContentView
    {
        #region Bindable Properties

        public static readonly BindableProperty FirstTextProperty = BindableProperty.Create(
            propertyName: nameof(FirstText),
            returnType: typeof(string),
            declaringType: typeof(ChoiceControl),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty SecondTextProperty = BindableProperty.Create(
            propertyName: nameof(SecondText),
            returnType: typeof(string),
            declaringType: typeof(ChoiceControl),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// TwoWay, so a tap pushes the chosen text back to whatever source is bound. A value equal
        /// to neither child's text is allowed and leaves both children unselected.
        /// </summary>
        public static readonly BindableProperty ChosenTextProperty = BindableProperty.Create(
            propertyName: nameof(ChosenText),
            returnType: typeof(string),
            declaringType: typeof(ChoiceControl),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Takes effect on First only while the control's own IsEnabled is true; see the IsEnabled
        /// and IsFirstEnabled cases in OnPropertyChanged.
        /// </summary>
        public static readonly BindableProperty IsFirstEnabledProperty = BindableProperty.Create(
            propertyName: nameof(IsFirstEnabled),
            returnType: typeof(bool),
            declaringType: typeof(ChoiceControl),
            defaultValue: true,
            defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty IsSecondEnabledProperty = BindableProperty.Create(
            propertyName: nameof(IsSecondEnabled),
            returnType: typeof(bool),
            declaringType: typeof(ChoiceControl),
            defaultValue: true,
            defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty UseBlackTextColorProperty = BindableProperty.Create(
            propertyName: nameof(UseBlackTextColor),
            returnType: typeof(bool),
            declaringType: typeof(ChoiceControl),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty HasBorderProperty = BindableProperty.Create(
            propertyName: nameof(HasBorder),
            returnType: typeof(bool),
            declaringType: typeof(ChoiceControl),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty UseIntransparentBackgroundProperty = BindableProperty.Create(
            propertyName: nameof(UseIntransparentBackground),
            returnType: typeof(bool),
            declaringType: typeof(ChoiceControl),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Has no default value, so it stays null until something is bound or set; the
        /// null-conditional check before Execute covers that case.
        /// </summary>
        public static readonly BindableProperty SelectionChangedCommandProperty = BindableProperty.Create(
            propertyName: nameof(SelectionChangedCommand),
            returnType: typeof(System.Windows.Input.ICommand),
            declaringType: typeof(ChoiceControl));

        #endregion


        #region Constructors

        public ChoiceControl()
        {
            // Must run before the commands are assigned, because First and Second only exist once
            // the XAML has been loaded.
            InitializeComponent();

            // The command goes through the ChosenText property rather than setting IsSelected
            // directly, so a tap follows the same path as a binding change and raises the
            // notifications.
            First.Command =
                new Command(() => ChosenText = First.Text);

            Second.Command =
                new Command(() => ChosenText = Second.Text);
        }

        #endregion


        #region Properties

        public string FirstText
        {
            get => (string)GetValue(FirstTextProperty);
            set => SetValue(FirstTextProperty, value);
        }

        public string SecondText
        {
            get => (string)GetValue(SecondTextProperty);
            set => SetValue(SecondTextProperty, value);
        }

        public string ChosenText
        {
            get => (string)GetValue(ChosenTextProperty);
            set => SetValue(ChosenTextProperty, value);
        }

        #pragma warning disable CA2227
        public bool IsFirstEnabled
        {
            get => (bool)GetValue(IsFirstEnabledProperty);
            set => SetValue(IsFirstEnabledProperty, value);
        }

        public bool IsSecondEnabled
        {
            get => (bool)GetValue(IsSecondEnabledProperty);
            set => SetValue(IsSecondEnabledProperty, value);
        }

        public bool UseBlackTextColor
        {
            get => (bool)GetValue(UseBlackTextColorProperty);
            set => SetValue(UseBlackTextColorProperty, value);
        }

        public bool HasBorder
        {
            get => (bool)GetValue(HasBorderProperty);
            set => SetValue(HasBorderProperty, value);
        }

        public bool UseIntransparentBackground
        {
            get => (bool)GetValue(UseIntransparentBackgroundProperty);
            set => SetValue(UseIntransparentBackgroundProperty, value);
        }

        public System.Windows.Input.ICommand SelectionChangedCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(SelectionChangedCommandProperty);
            set => SetValue(SelectionChangedCommandProperty, value);
        }
        #pragma warning restore CA2227

        #endregion


        #region Event and Event Invocation

        public event EventHandler<string> SelectionChanged;

        #endregion


        #region Methods

        /// <summary>
        /// The base call comes first so bindings and PropertyChanged subscribers see the new value
        /// before the children are updated.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            switch(propertyName)
            {
                case nameof(FirstText):
                    First.Text = FirstText;
                    // A text change can make an existing ChosenText match or stop matching, so
                    // both flags are recomputed. First wins a tie: with FirstText "Yes",
                    // SecondText "Yes" and ChosenText "Yes", only First ends up selected.
                    First.IsSelected = First.Text == ChosenText;
                    Second.IsSelected = !First.IsSelected && Second.Text == ChosenText;
                    break;

                case nameof(SecondText):
                    Second.Text = SecondText;
                    First.IsSelected = First.Text == ChosenText;
                    Second.IsSelected = !First.IsSelected && Second.Text == ChosenText;
                    break;

                case nameof(ChosenText):
                    // Uses the same order as the text cases, so First takes priority when both
                    // texts equal ChosenText.
                    if (First.Text == ChosenText)
                    {
                        First.IsSelected = true;
                        Second.IsSelected = false;
                    }
                    else if (Second.Text == ChosenText)
                    {
                        First.IsSelected = false;
                        Second.IsSelected = true;
                    }
                    else
                    {
                        First.IsSelected = false;
                        Second.IsSelected = false;
                    }

                    // Raised on every ChosenText change, including changes from a binding and
                    // changes to null, not only on taps.
                    SelectionChanged?.Invoke(this, ChosenText);
                    // The command runs only when it is set and CanExecute returns true for the
                    // chosen text; the event above fires either way.
                    if (SelectionChangedCommand?.CanExecute(ChosenText) ?? false)
                        SelectionChangedCommand.Execute(ChosenText);
                    break;

                // The control-wide flag overrides the per-item flags. For example, with
                // IsSecondEnabled false and IsEnabled going from false to true, First becomes
                // enabled and Second stays disabled.
                case nameof(IsEnabled):
                    if (IsEnabled)
                    {
                        First.IsEnabled = IsFirstEnabled;
                        Second.IsEnabled = IsSecondEnabled;
                    }
                    else
                        First.IsEnabled = Second.IsEnabled = false;
                    break;

                case nameof(IsFirstEnabled):
                    // While the control is disabled, a per-item change is stored but not applied.
                    // It is picked up the next time IsEnabled becomes true.
                    if (IsEnabled == false)
                        return;
                    First.IsEnabled = IsFirstEnabled;
                    break;

                case nameof(IsSecondEnabled):
                    if (IsEnabled == false)
                        return;
                    Second.IsEnabled = IsSecondEnabled;
                    break;

                case nameof(UseBlackTextColor):
                    // Style flags are copied to both children alike, so they always look the same.
                    First.UseBlackTextColor = Second.UseBlackTextColor = UseBlackTextColor;
                    break;

                case nameof(UseIntransparentBackground):
                    First.UseIntransparentBackground = Second.UseIntransparentBackground = UseIntransparentBackground;
                    break;

                case nameof(HasBorder):
                    First.HasBorder = Second.HasBorder = HasBorder;
                    break;
            }
        }

        #endregion
    }
}
