/*
 * Keeps an entry field and a bindable Password string in sync both ways: typing writes Password
 * through the TextChanged handler, and any change to Password, including one from a binding, is
 * copied back into EntryPassword by OnPropertyChanged. Tapping toggles ShowPassword, which unmasks
 * the entry and swaps which of ImageAuge and ImageAugeDurchgestrichen is shown.
 */
using System;
using AppToolsV3.Logging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppToolsV3.Views.Controls.Input
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PasswordInputControl : ContentView
    {
        static readonly Logger _logger = new Logger();

        /// <summary>
        /// TwoWay by default so that typing in the control updates whatever source the host binds
        /// Password to.
        /// </summary>
        public static readonly BindableProperty PasswordProperty =
           BindableProperty.Create(propertyName: nameof(Password),
                                    returnType: typeof(string),
                                    declaringType: typeof(PasswordInputControl),
                                defaultValue: null,
                                 defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty ShowPasswordProperty =
           BindableProperty.Create(propertyName: nameof(ShowPassword),
                                    returnType: typeof(bool),
                                    declaringType: typeof(PasswordInputControl),
                                defaultValue: false,
                                 defaultBindingMode: BindingMode.OneWay);

        public string Password
        {
            get => (string)this.GetValue(PasswordProperty);
            set => this.SetValue(PasswordProperty, value);
        }

        public bool ShowPassword
        {
            get => (bool)this.GetValue(ShowPasswordProperty);
            set => this.SetValue(ShowPasswordProperty, value);
        }

        public PasswordInputControl()
        {
            InitializeComponent();
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            // Setting Text here raises TextChanged, which sets Password again with the same
            // string, so no further change fires and the round trip ends.
            if (propertyName == nameof(Password))
            {
                EntryPassword.Text = Password;
                return;
            }
            if (propertyName == nameof(ShowPassword))
            {
                // With ShowPassword true, IsPassword becomes false so the text is readable,
                // ImageAuge hides and ImageAugeDurchgestrichen shows. False reverses all three.
                this.EntryPassword.IsPassword = !ShowPassword;
                this.ImageAuge.IsVisible = !ShowPassword;
                this.ImageAugeDurchgestrichen.IsVisible = ShowPassword;
                return;
            }
        }

        private void EntryPassword_TextChanged(object sender, TextChangedEventArgs e)
        {
            Password = e.NewTextValue;
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            ShowPassword = !ShowPassword;
        }
    }
}
