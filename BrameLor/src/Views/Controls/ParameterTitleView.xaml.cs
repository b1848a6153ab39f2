/*
 * Shows a title beside an icon. Each property's change callback copies the new value into a named
 * child: Title into a label's text, Icon into an inner content view.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls
{
    /// <summary>
    /// Title of a weather parameter with its icon, above its chart and in the help.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParameterTitleView : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(ParameterTitleView),
            propertyChanged: (bindable, oldValue, newValue) => ((ParameterTitleView)bindable).LblTitle.Text = (string)newValue);

        /// <summary>
        /// Icon takes a whole View, not an image source, and that view becomes the inner content
        /// view's content; null empties the icon slot.
        /// </summary>
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(View), typeof(ParameterTitleView),
            propertyChanged: (bindable, oldValue, newValue) => ((ParameterTitleView)bindable).IconView.Content = (View)newValue);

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

        public ParameterTitleView()
        {
            InitializeComponent();
        }
    }
}
