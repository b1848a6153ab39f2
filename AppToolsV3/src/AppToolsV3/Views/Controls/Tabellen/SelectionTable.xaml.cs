/*
 * Restyles named child elements from the XAML whenever a bindable property changes: the enabled
 * state fades the background and edit area, header visibility toggles the header grid and top
 * padding, and disabling the edit button hides its command view. All updates run through
 * OnPropertyChanged.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PancakeView;


namespace AppToolsV3.Views.Controls.Tabellen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectionTable
        : ContentView
    {
        #region Properties
        /// <summary>
        /// Defaults to true; changes take effect only through OnPropertyChanged.
        /// </summary>
        public static readonly BindableProperty IsHeaderVisibleProperty = BindableProperty.Create("IsHeaderVisible", typeof(bool), typeof(SelectionTable), true, BindingMode.OneWay, null, null, null, null, null);

        public bool IsHeaderVisible { get => (bool)GetValue(IsHeaderVisibleProperty); set => SetValue(IsHeaderVisibleProperty, value); }


        public static readonly BindableProperty IsDisableEditButtonProperty = BindableProperty.Create("IsDisableEditButton", typeof(bool), typeof(SelectionTable), false, BindingMode.OneWay, null, null, null, null, null);

        public bool IsDisableEditButton { get => (bool)GetValue(IsDisableEditButtonProperty); set => SetValue(IsDisableEditButtonProperty, value); }
        #endregion

        #region Constructors
        public SelectionTable()
        {
            InitializeComponent();
        }
        #endregion

        #region Protected / Override
        /// <summary>
        /// Runs for every property change; names other than these three only reach the base.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(IsEnabled):
                    // ARGB hex: disabled keeps white but lowers alpha from E6 to 88, letting more
                    // shine through.
                    ViewBg.BackgroundColor = IsEnabled ? Color.FromHex("#E6FFFFFF") : Color.FromHex("#88FFFFFF");
                    ViewEdit.Opacity = IsEnabled ? 1 : 0.3;
                    break;

                case nameof(IsHeaderVisible):
                    GridHeader.IsVisible = IsHeaderVisible;
                    // With a header the content starts 15 units down, without it 0; bottom padding
                    // stays 5.
                    StackLayoutContent.Padding = (IsHeaderVisible) ? new Thickness(0, 15, 0, 5) : new Thickness(0, 0, 0, 5);
                    break;

                case nameof(IsDisableEditButton):
                    // The icon fades while its command container is hidden.
                    IconEdit.Opacity = IsDisableEditButton ? 0.6 : 1;
                    ContentViewEditCommand.IsVisible = !IsDisableEditButton;
                    break;
            }
        }
        #endregion


    }
}
