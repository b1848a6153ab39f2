/*
 * Renders a toggle with a title and an icon. Title and Icon are copied into a label and an image,
 * IsActive sets the opacity of the content stack to 1 or 0.4, and each click flips IsActive.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Menu
{
    /// <summary>
    /// A round switch of the filter menu: a tap turns IsActive over and hands it back to the binding
    /// (TwoWay by default); an inactive button is shown faded.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThumbButton : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(ThumbButton),
            propertyChanged: (bindable, oldValue, newValue) => ((ThumbButton)bindable).LblTitle.Text = (string)newValue);

        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(string), typeof(ThumbButton),
            propertyChanged: (bindable, oldValue, newValue) => ((ThumbButton)bindable).ImageIcon.SharedSource = (string)newValue);

        /// <summary>
        /// Registered as TwoWay, so a plain XAML binding carries the flipped value back to its
        /// source without stating a Mode.
        /// </summary>
        public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(nameof(IsActive), typeof(bool), typeof(ThumbButton), false, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((ThumbButton)bindable).StackLayoutContent.Opacity = (bool)newValue ? 1 : 0.4);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string Icon
        {
            get => (string)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        public ThumbButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Goes through the IsActive setter rather than changing the opacity directly. That way the
        /// fade and the bound source both follow every click.
        /// </summary>
        private void Button_Clicked(object sender, EventArgs e)
        {
            IsActive = !IsActive;
        }
    }
}
