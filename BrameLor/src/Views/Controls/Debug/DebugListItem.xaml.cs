/*
 * Shows one setting of the debug page as a row. Each change callback copies its property into a
 * named child: Title and Description go into the two labels, and InnerContent becomes the content
 * of an inner content view. The row keeps no state beyond these three values.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Debug
{
    /// <summary>
    /// A row of the debug page: title, description and the control that sets the value.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DebugListItem : ContentView
    {
        /// <summary>
        /// The callback runs only when the value really changes. The default is null, so a row
        /// whose Title is never set, or is set to null, keeps the label text that its XAML gave it.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(DebugListItem),
            propertyChanged: (bindable, oldValue, newValue) => ((DebugListItem)bindable).LblTitle.Text = (string)newValue);

        public static readonly BindableProperty DescriptionProperty = BindableProperty.Create(nameof(Description), typeof(string), typeof(DebugListItem),
            propertyChanged: (bindable, oldValue, newValue) => ((DebugListItem)bindable).LblDescription.Text = (string)newValue);

        public static readonly BindableProperty InnerContentProperty = BindableProperty.Create(nameof(InnerContent), typeof(View), typeof(DebugListItem),
            propertyChanged: (bindable, oldValue, newValue) => ((DebugListItem)bindable).ContentViewInner.Content = (View)newValue);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        public View InnerContent
        {
            get => (View)GetValue(InnerContentProperty);
            set => SetValue(InnerContentProperty, value);
        }

        public DebugListItem()
        {
            InitializeComponent();
        }
    }
}
