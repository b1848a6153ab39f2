/*
 * A menu button that shows an icon and a title. When it is active, the icon slides up and the
 * title fades in; when inactive, the icon returns to its rest position and the title fades out.
 * Changes to the bindable properties reach OnPropertyChanged, which copies Title into LblTitle and
 * Icon into IconView and then calls Animate. Title, Icon and IconView height changes snap to the
 * new state at once, while IsActive changes animate. A click raises Clicked and then runs Command.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationButton : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(NavigationButton));

        public static readonly BindableProperty IconProperty = BindableProperty.Create("Icon", typeof(View), typeof(NavigationButton));

        public static readonly BindableProperty IsActiveProperty = BindableProperty.Create("IsActive", typeof(bool), typeof(NavigationButton));

        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(NavigationButton));

        public event EventHandler Clicked;

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public View Icon
        {
            get => (View)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Duration in milliseconds for both TranslateTo and FadeTo.
        /// </summary>
        private const int _animationTime = 500;

        public NavigationButton()
        {
            InitializeComponent();
            IconView.PropertyChanged += IconView_PropertyChanged;
        }

        private void Animate(bool isActive, bool animate)
        {
            // Nothing moves until both Icon and Title are set. An IsActive set earlier takes
            // visual effect only when a later Title or Icon change calls this again.
            if(Icon == null || Title == null)
                return;

            if(isActive)
            {
                // A NaN translation would make the target offset below NaN, so it is reset to zero
                // first.
                if(Double.IsNaN(IconView.TranslationX))
                    IconView.TranslationX = 0;

                if(Double.IsNaN(IconView.TranslationY))
                    IconView.TranslationY = 0;

                // The target is TranslationY minus Y. From rest with Y = 20 and TranslationY = 0,
                // the target is -20, so the icon's top meets its container's top. A length of 0
                // makes the non-animated branch jump straight there.
                if(animate)
                    IconView.TranslateTo(0, IconView.TranslationY - IconView.Y, _animationTime, Easing.CubicOut);
                else
                    IconView.TranslateTo(0, IconView.TranslationY - IconView.Y, 0, null);

                if(animate)
                    LblTitle.FadeTo(1, _animationTime, Easing.CubicOut);
                else
                    LblTitle.Opacity = 1;
            }
            else
            {
                if(animate)
                    IconView.TranslateTo(0, 0, _animationTime, Easing.CubicOut);
                else
                    IconView.TranslateTo(0, 0, 0, null);

                if(animate)
                    LblTitle.FadeTo(0, _animationTime, Easing.CubicOut);
                else
                    LblTitle.Opacity = 0;
            }
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if(propertyName == "Title")
            {
                LblTitle.Text = Title;
                // Re-applies the current active state without animation, so content changes don't
                // trigger a slide.
                Animate(IsActive, false);
            }
            else if(propertyName == "Icon")
            {
                IconView.Content = Icon;
                Animate(IsActive, false);
            }
            else if(propertyName == "IsActive")
            {
                Animate(IsActive, true);
            }
        }

        private void IconView_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A new height can shift the icon's layout, so the offset is re-applied instantly.
            if(e.PropertyName == "Height")
                Animate(IsActive, false);
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // Clicked subscribers run before the command. A null Command, or one whose
            // CanExecute(null) is false, is skipped.
            Clicked?.Invoke(this, EventArgs.Empty);

            if(Command?.CanExecute(null) ?? false)
                Command.Execute(null);
        }
    }
}
