/*
 * Keeps a nullable double bindable property in sync with the text of one of two entry fields,
 * chosen once at construction. Typed text has dots turned into commas and is checked against the
 * minimum, maximum and decimal places; rejected text is reverted to the previous text, and
 * accepted text is parsed into Number. Changes to Number or DecimalPlaces rewrite the entry text
 * with a fixed count of decimals. Two guard flags keep the text-to-number and number-to-text
 * updates from triggering each other.
 */
using AppToolsV3.Views.Extensions;
using Forms9Patch;
using System;
using System.Globalization;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Services;
using AppToolsV3.Logging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppToolsV3.Views.Controls.Input
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DoubleInputControl : ContentView
    {
        private static readonly Logger _logger = new Logger();

        /// <summary>
        /// Defaults to 0.0 and binds two-way, so values parsed from typed text are written back to
        /// the bound source.
        /// </summary>
        public static readonly BindableProperty NumberProperty = BindableProperty.Create(nameof(Number), typeof(double?), typeof(DoubleInputControl), 0.0, BindingMode.TwoWay);
        public static readonly BindableProperty DescriptionProperty = BindableProperty.Create(nameof(Description), typeof(string), typeof(DoubleInputControl), null, BindingMode.OneWay);
        public static readonly BindableProperty DecimalPlacesProperty = BindableProperty.Create(nameof(DecimalPlaces), typeof(int), typeof(DoubleInputControl), null, BindingMode.OneWay);
        /// <summary>
        /// Defaults to 0.0, so negative input is rejected unless a lower minimum is bound.
        /// </summary>
        public static readonly BindableProperty MinValueProperty = BindableProperty.Create(nameof(MinValue), typeof(double?), typeof(DoubleInputControl), 0.0, BindingMode.OneWay);
        public static readonly BindableProperty MaxValueProperty = BindableProperty.Create(nameof(MaxValue), typeof(double?), typeof(DoubleInputControl), null, BindingMode.OneWay);
        /// <summary>
        /// Set while a DoPreventLoop action runs; both the Number change handling and TextChanged
        /// return early while it is set.
        /// </summary>
        private bool _isSetActive;
        /// <summary>
        /// Set while Entry_Focused clears the text, so TextChanged ignores that change and Number
        /// keeps its value.
        /// </summary>
        private bool _isFocusInput;
        /// <summary>
        /// Every later read and write of the text goes through this field, never through Entry or
        /// Entry2 directly.
        /// </summary>
        private Entry _activeEntry;

        public double? Number
        {
            get { return (double?)GetValue(NumberProperty); }
            set { SetValue(NumberProperty, value); }
        }
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
        public int DecimalPlaces
        {
            get { return (int)GetValue(DecimalPlacesProperty); }
            set { SetValue(DecimalPlacesProperty, value); }
        }
        public double? MinValue
        {
            get { return (double?)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }
        public double? MaxValue
        {
            get { return (double?)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public DoubleInputControl()
        {
            InitializeComponent();

            if (Device.RuntimePlatform == Device.Android && DeviceService.Instance.DefaultInput.ContainsIgnoreCase("Samsung"))
            {
                Entry2.IsVisible = true;
                _activeEntry = Entry2;
            }
            else
            {
                Entry.IsVisible = true;
                _activeEntry = Entry;
            }

            // Pushes the initial Number, 0 by default, into the freshly chosen entry's text.
            OnPropertyChanged(nameof(Number));
        }
        

        public void FocusInput()
        {
            _activeEntry.Focus();
        }

        /// <summary>
        /// While an action is running, a nested call returns without running its own action.
        /// </summary>
        void DoPreventLoop(Action action)
        {
            if (_isSetActive)
                return;
            _isSetActive = true;
            action();
            _isSetActive = false;
        }

        void SetFocusInput(Action action)
        {
            if (_isFocusInput)
                return;
            _isFocusInput = true;
            action();
            _isFocusInput = false;
        }

        /// <summary>
        /// Returns false for any text that must not become the value, and shows an alert for parse
        /// or range failures; the alerts are not awaited.
        /// </summary>
        bool ValidateText(string text)
        {
            text = text.Trim();
            if (text.Length == 0)
                return false;
            // A lone minus is an allowed in-between state only when the minimum is negative; a
            // null MinValue makes the comparison false.
            if (text == "-")
                return MinValue < 0;
            if (!double.TryParse(text, NumberStyles.Float, StaticValues.NumberFormatInfo, out double number))
            {
	            this.GetParentPage().DisplayAlert("Ungültige Zahl", "Bitte gib eine gültige Zahl ein", "Ok");
	            return false;
            }
            if(MinValue != null && number < MinValue)
            {
                this.GetParentPage().DisplayAlert("Zahl zu klein", $"Die Zahl darf nicht kleiner als {MinValue} sein.", "Ok");
                return false;
            }
            if(MaxValue != null && number > MaxValue)
            {
                this.GetParentPage().DisplayAlert("Ungültige Zahl", $"Die Zahl darf nicht größer als {MaxValue} sein.", "Ok");
                return false;
            }
            // With no decimals allowed, a trailing comma is rejected, e.g. "3,".
            if (DecimalPlaces == 0)
                return !text.EndsWith(",");
            int kommaPos = text.IndexOf(',');
            if (kommaPos == -1)
                return true;
            // Counts digits after the comma: with DecimalPlaces 2, "3,145" gives 5-1-1 = 3 > 2 and
            // is rejected, while "3,14" gives 2 and passes.
            if ((text.Length - kommaPos - 1) > DecimalPlaces)
                return false;
            return true;
        }


        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(Number))
            {
                // When Number is being set from typed text, the text the user is typing is left as
                // it is instead of being reformatted.
                if (_isSetActive)
                    return;
                if (Number != null)
                    DoPreventLoop(() => _activeEntry.Text = Number.Value.ToString($"F{DecimalPlaces.ToString()}", StaticValues.NumberFormatInfo));
                else
                    DoPreventLoop(() => _activeEntry.Text = "");
            }
            else if (propertyName == nameof(DecimalPlaces))
            {
	            // Reformats the current number with the new count of decimals.
	            OnPropertyChanged(nameof(Number));
            }
        }

        void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_isSetActive || _isFocusInput)
                return;
            var newTextVal = e.NewTextValue;
            if (string.IsNullOrEmpty(newTextVal))
            {
                // Clearing the field makes the number null instead of zero.
                Number = null;
                return;
            }
            // A dot is accepted as a decimal separator: "1.5" becomes "1,5", and after Number is
            // set the entry shows "1,5".
            var cleanText = newTextVal.Replace(".", ",");
            var wasDotReplaced = false;
            if (!cleanText.Equals(newTextVal))
                wasDotReplaced = true;
            if (!ValidateText(cleanText))
            {
                DoPreventLoop(() =>
                {
                    // Reverting inside DoPreventLoop keeps this change from being validated again.
                    _activeEntry.Text = e.OldTextValue;
                });
                return;
            }
            // A lone minus stays in the field but leaves Number unchanged until a digit follows.
            if (cleanText == "-")
                return;
            DoPreventLoop(() => Number = double.Parse(cleanText, StaticValues.NumberFormatInfo));
            if (wasDotReplaced)
                DoPreventLoop(() => _activeEntry.Text = cleanText);
        }

        /// <summary>
        /// Leaving the field replaces whatever was typed with the fixed format, e.g. 1.5 with
        /// DecimalPlaces 2 is formatted with "F2".
        /// </summary>
        void Entry_Unfocused(object sender, FocusEventArgs e)
        {
            if (Number != null)
                DoPreventLoop(() => _activeEntry.Text = Number.Value.ToString("F" + DecimalPlaces.ToString(), StaticValues.NumberFormatInfo));
            else
                DoPreventLoop(() => _activeEntry.Text = "");
        }

        void Entry_Focused(object sender, FocusEventArgs e)
        {
            // A zero is cleared so typing starts fresh; if the user leaves without typing,
            // Entry_Unfocused writes the formatted zero back.
            if (Number == 0.0)
            {
                SetFocusInput(() =>
                {
                    _activeEntry.Text = "";
                });
            }
        }
    }
}
