/*
 * Wraps a text input in a reusable view that exposes bindable Text, MaxLength, Description and
 * CompletedCommand properties. When Input_Completed runs, it notifies listeners through the
 * Completed event and then through the command, and FocusInput lets callers move focus to the
 * Input element.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppToolsV3.Views.Controls.Input
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TextInputControl : ContentView
    {
        #region Properties
        /// <summary>
        /// Text defaults to null and binds two-way by default, so edits flow back to the bound
        /// source without the binding having to ask for it.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TextInputControl), null, BindingMode.TwoWay);
        /// <summary>
        /// The int.MaxValue default means an unset MaxLength places no practical cap on length.
        /// </summary>
        public static readonly BindableProperty MaxLengthProperty = BindableProperty.Create(nameof(MaxLength), typeof(int), typeof(TextInputControl), int.MaxValue, BindingMode.OneWay);
        public static readonly BindableProperty DescriptionProperty = BindableProperty.Create(nameof(Description), typeof(string), typeof(TextInputControl), null, BindingMode.OneWay);
        public static readonly BindableProperty CompletedCommandProperty = BindableProperty.Create(nameof(CompletedCommand), typeof(System.Windows.Input.ICommand), typeof(TextInputControl), null, BindingMode.OneWay);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set => SetValue(MaxLengthProperty, value);
        }

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        public System.Windows.Input.ICommand CompletedCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(CompletedCommandProperty);
            set => SetValue(CompletedCommandProperty, value);
        }

        public event EventHandler Completed;
        #endregion


        #region Constructors
        public TextInputControl()
        {
            InitializeComponent();
        }
        #endregion


        #region Methods

        public void FocusInput()
        {
            Input.Focus();
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Event subscribers run before the command. The command gets a null parameter and runs
        /// only when it is set and CanExecute(null) returns true, because a null command makes the
        /// comparison false.
        /// </summary>
        private void Input_Completed(object sender, EventArgs e)
        {
            Completed?.Invoke(this, EventArgs.Empty);

            if (CompletedCommand?.CanExecute(null) == true)
                CompletedCommand.Execute(null);
        }
        #endregion
    }
}
