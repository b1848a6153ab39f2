/*
 * Shows one city as a name label with a selection mark. City's name goes into the label.
 * IsSelected drives the label's opacity and the mark's visibility through UpdateSelected.
 * ClickedCommand has no callback and is only held as a bindable value.
 */
using System.Windows.Input;
using BrameLor.Sync.Api;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Weather
{
    /// <summary>
    /// One place in the strip of the weather view: its name, marked while selected; a tap runs
    /// ClickedCommand.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrtControl : ContentView
    {
        /// <summary>
        /// A null city clears the label through the null-conditional instead of throwing.
        /// </summary>
        public static readonly BindableProperty CityProperty = BindableProperty.Create(nameof(City), typeof(CityDto), typeof(OrtControl), default(CityDto),
            propertyChanged: (bindable, oldValue, newValue) => ((OrtControl)bindable).LblName.Text = ((CityDto)newValue)?.Name);

        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(OrtControl), false,
            propertyChanged: (bindable, oldValue, newValue) => ((OrtControl)bindable).UpdateSelected());

        public static readonly BindableProperty ClickedCommandProperty = BindableProperty.Create(nameof(ClickedCommand), typeof(ICommand), typeof(OrtControl));

        public CityDto City
        {
            get => (CityDto)GetValue(CityProperty);
            set => SetValue(CityProperty, value);
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        public ICommand ClickedCommand
        {
            get => (ICommand)GetValue(ClickedCommandProperty);
            set => SetValue(ClickedCommandProperty, value);
        }

        public OrtControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When selected, the label gets full opacity and the mark shows; when not, opacity is 0.7
        /// and the mark hides. False is the default, so this runs only after the first change, and
        /// until then the label and the mark look as their XAML sets them.
        /// </summary>
        private void UpdateSelected()
        {
            LblName.Opacity = IsSelected ? 1 : 0.7;
            BoxViewSelected.IsVisible = IsSelected;
        }
    }
}
