using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppToolsV3.Views.Controls.FlyoutContent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TextInputContent : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(TextInputContent));
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(TextInputContent));
        public static readonly BindableProperty CloseCommandProperty = BindableProperty.Create("CloseCommand", typeof(ICommand), typeof(TextInputContent));
        public static readonly BindableProperty SubmitCommandProperty = BindableProperty.Create("SubmitCommand", typeof(ICommand), typeof(TextInputContent));
        public static readonly BindableProperty DeleteCommandProperty = BindableProperty.Create("DeleteCommand", typeof(ICommand), typeof(TextInputContent));

        /// <summary>
        /// Gets or sets the title of the input control.
        /// </summary>
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        /// <summary>
        /// Gets or sets the entered text.
        /// </summary>
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ICommand CloseCommand
        {
            get => (ICommand)GetValue(CloseCommandProperty);
            set => SetValue(CloseCommandProperty, value);
        }

        /// <summary>
        /// Raised when the control's close button was pressed.
        /// </summary>
        public event System.EventHandler Close;

        public ICommand SubmitCommand
        {
            get => (ICommand)GetValue(SubmitCommandProperty);
            set => SetValue(SubmitCommandProperty, value);
        }

        /// <summary>
        /// Raised when the control's submit button was pressed.
        /// The argument contains the entered text, or is <c>null</c> when no text was entered.
        /// </summary>
        public event System.EventHandler<string> Submit;

        public ICommand DeleteCommand
        {
            get => (ICommand)GetValue(DeleteCommandProperty);
            set => SetValue(DeleteCommandProperty, value);
        }

        /// <summary>
        /// Raised when the control's delete button was pressed.
        /// </summary>
        public event System.EventHandler Delete;

        public TextInputContent()
        {
            InitializeComponent();

            // Set after InitializeComponent because the Title change writes to Header, which
            // exists only once the XAML is loaded.
            Title = "Text eingeben";
        }

        private bool _isInternalSet = false;
        /// <summary>
        /// Marks a write to Text that comes from the input control itself, so OnPropertyChanged
        /// does not copy the same value back into InputText.
        /// </summary>
        private void SetSafe(System.Action set)
        {
            _isInternalSet = true;
            set();
            _isInternalSet = false;
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
            {
                case nameof(Text):
                    // Only values set from outside are pushed into the input, which keeps a
                    // binding in step without echoing the control's own writes.
                    if (!_isInternalSet)
                        InputText.Text = Text;
                    break;

                case nameof(Title):
                    Header.Title = Title;
                    break;
            }
        }

        private void OptionsListHeader_Close(object sender, System.EventArgs e)
        {
            // The event is raised before the command runs. The command runs only when it is set
            // and CanExecute(null) returns true.
            Close?.Invoke(this, System.EventArgs.Empty);
            if (CloseCommand?.CanExecute(null) ?? false)
                CloseCommand.Execute(null);
        }

        private void OptionsListHeader_Delete(object sender, System.EventArgs e)
        {
            Delete?.Invoke(this, System.EventArgs.Empty);
            if (DeleteCommand?.CanExecute(null) ?? false)
                DeleteCommand.Execute(null);
        }

        private void OptionsListFooter_Submit(object sender, System.EventArgs e)
        {
            // Empty or whitespace-only text is reported as null, so "  " reaches Submit and
            // SubmitCommand as null, while "abc" passes unchanged. Text changes only when
            // InputText raises Completed or the submit button is pressed.
            SetSafe(() => Text = InputText.Text);
            var value = string.IsNullOrWhiteSpace(Text) ? null : Text;
            Submit?.Invoke(this, value);
            // CanExecute receives the same value that Execute will get. A null command, or one
            // that refuses, is skipped after the event has still been raised.
            if (SubmitCommand?.CanExecute(value) ?? false)
                SubmitCommand.Execute(value);
        }

        // Infinite loop caused by setting Text to InputText.Text can be ignored, as SetSafe() is used.
        private void InputText_Completed(object sender, System.EventArgs e) => SetSafe(() => Text = InputText.Text);
    }
}
