/*
 * Keeps an entry's text and a nullable integer Number in sync in both directions, with optional
 * MinValue and MaxValue bounds. Typed text is checked first: invalid text is put back to the
 * previous text, and valid text is parsed into Number. When Number changes, the entry text is
 * rewritten from it. The _isSetActive flag is shared by both paths, so the change that one side
 * makes is not echoed back by the other.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppToolsV3.Views.Controls.Input
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IntegerInputControl : ContentView
    {
        /// <summary>
        /// Set only while DoPreventLoop runs its action. Both handlers return early while it is
        /// set, which stops updates from feeding back into each other.
        /// </summary>
        bool _isSetActive;

        public IntegerInputControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The validate callback accepts null. It rejects any value outside the current bounds, so
        /// SetValue ignores that value. For example, with MinValue 1, setting 0 is rejected.
        /// </summary>
        public static readonly BindableProperty NumberProperty = BindableProperty.Create(nameof(Number), typeof(int?), typeof(IntegerInputControl), default(int?), BindingMode.TwoWay,
            (bindable, value) =>
            {
                if (value == null)
                    return true;
                var control = bindable as IntegerInputControl;
                if (control == null)
                    return false;
                var number = (int)value;
                if (control.MinValue is int minValue && number < minValue)
                    return false;
                if (control.MaxValue is int maxValue && number > maxValue)
                    return false;
                return true;
            }
            );


        public int? Number
        {
            get => (int?)GetValue(NumberProperty);
            set => SetValue(NumberProperty, value);
        }

        public static readonly BindableProperty DescriptionProperty = BindableProperty.Create(nameof(Description), typeof(string), typeof(IntegerInputControl), null, BindingMode.TwoWay);
        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        public static readonly BindableProperty MinValueProperty = BindableProperty.Create(nameof(MinValue), typeof(int?), typeof(IntegerInputControl), null, BindingMode.TwoWay);
        public int? MinValue
        {
            get => (int?)GetValue(MinValueProperty);
            set => SetValue(MinValueProperty, value);
        }

        public static readonly BindableProperty MaxValueProperty = BindableProperty.Create(nameof(MaxValue), typeof(int?), typeof(IntegerInputControl), null, BindingMode.TwoWay);
        public int? MaxValue
        {
            get => (int?)GetValue(MaxValueProperty);
            set => SetValue(MaxValueProperty, value);
        }

        private void DoPreventLoop(Action action)
        {
            if (_isSetActive)
                return;
            _isSetActive = true;
            action();
            _isSetActive = false;
        }

        /// <summary>
        /// Empty text passes here and later maps to a null Number. Non-numeric text and
        /// out-of-range numbers fail. For example, with MaxValue 10, the text "12" is rejected.
        /// </summary>
        bool ValidateText(string text)
        {
            if (string.IsNullOrEmpty(text))
                return true;
            if (!int.TryParse(text, out int value))
                return false;
            if (MinValue is int minValue && value < minValue)
                return false;
            if (MaxValue is int maxValue && value > maxValue)
                return false;
            return true;
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            if(propertyName == nameof(Number))
            {
                if (_isSetActive)
                    return;
                // A null Number turns into empty text, because ToString on an empty int? returns
                // "".
                DoPreventLoop(() => Entry.Text = Number.ToString());
            }
        }
        private void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_isSetActive)
                return;
            if (!ValidateText(e.NewTextValue))
            {
                // The rollback is guarded so that writing the old text does not trigger validation
                // again.
                DoPreventLoop(() => Entry.Text = e.OldTextValue);
                return;
            }

            if (string.IsNullOrEmpty(e.NewTextValue))
                Number = null;
            else
                DoPreventLoop(() => Number = int.Parse(Entry.Text));

        }
    }
}
