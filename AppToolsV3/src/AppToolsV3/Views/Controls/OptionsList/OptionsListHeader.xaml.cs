using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace AppToolsV3.Views.Controls.OptionsList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OptionsListHeader : ContentView
    {
        public static readonly BindableProperty CloseCommandProperty =
            BindableProperty.Create(nameof(CloseCommand), typeof(ICommand), typeof(OptionsListHeader), null);

        public static readonly BindableProperty DeleteCommandProperty =
            BindableProperty.Create(nameof(DeleteCommand), typeof(ICommand), typeof(OptionsListHeader), null);

        public static readonly BindableProperty IsCloseButtonInHeaderProperty =
            BindableProperty.Create(nameof(IsCloseButtonInHeader), typeof(bool), typeof(OptionsListHeader), false);

        public static readonly BindableProperty HasDeleteButtonProperty =
            BindableProperty.Create(nameof(HasDeleteButton), typeof(bool), typeof(OptionsListHeader), false);

        public static readonly BindableProperty MultiselectCommandProperty =
            BindableProperty.Create(nameof(MultiselectCommand), typeof(ICommand), typeof(OptionsListHeader), null);

        public static readonly BindableProperty FilterCommandProperty =
            BindableProperty.Create(nameof(FilterCommand), typeof(ICommand), typeof(OptionsListHeader), null);

        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(OptionsListHeader), null);

        public static readonly BindableProperty IsMultiselectSelectedProperty =
            BindableProperty.Create(nameof(IsMultiselectSelected), typeof(bool), typeof(OptionsListHeader), false);

        public static readonly BindableProperty IsFilterSelectedProperty =
            BindableProperty.Create(nameof(IsFilterSelected), typeof(bool), typeof(OptionsListHeader), false);

        /// <summary>
        /// Defaults are false or null, matching IsVisible="False" in the XAML, so the buttons start
        /// hidden without any change notification.
        /// </summary>
        public static readonly BindableProperty IsCloseButtonVisibleProperty =
            BindableProperty.Create(nameof(IsCloseButtonVisible), typeof(bool), typeof(OptionsListHeader), false);

        public static readonly BindableProperty IsFilterButtonVisibleProperty =
            BindableProperty.Create(nameof(IsFilterButtonVisible), typeof(bool), typeof(OptionsListHeader), false);

        public static readonly BindableProperty IsMultiselectButtonVisibleProperty =
            BindableProperty.Create(nameof(IsMultiselectButtonVisible), typeof(bool), typeof(OptionsListHeader), false);

        public static readonly BindableProperty AdditionalContentProperty =
            BindableProperty.Create(nameof(AdditionalContent), typeof(View), typeof(OptionsListHeader), null);

        /// <summary>
        ///     Defines what needs to be executed when Closing the control. This property is bindable
        /// </summary>
        public ICommand CloseCommand
        {
            get => (ICommand)GetValue(CloseCommandProperty);
            set => SetValue(CloseCommandProperty, value);
        }

        /// <summary>
        ///     Defines what needs to be executed when deleting from the control. This property is bindable
        /// </summary>
        public ICommand DeleteCommand
        {
            get => (ICommand)GetValue(DeleteCommandProperty);
            set => SetValue(DeleteCommandProperty, value);
        }

        /// <summary>
        ///     Is fired when the Delete Button is tapped.
        /// </summary>
        public event EventHandler Delete;

        /// <summary>
        ///     If the close button is positioned on the right side of the title when set to true.
        ///     If it is set to false, the close button appears in the buttonbar at the bottom of the header. This property is
        ///     bindable
        /// </summary>
        public bool IsCloseButtonInHeader
        {
            get => (bool)GetValue(IsCloseButtonInHeaderProperty);
            set => SetValue(IsCloseButtonInHeaderProperty, value);
        }

        /// <summary>
        ///     Displays a Delete Button on the top left of the control. This property is bindable
        /// </summary>
        public bool HasDeleteButton
        {
            get => (bool)GetValue(HasDeleteButtonProperty);
            set => SetValue(HasDeleteButtonProperty, value);
        }

        /// <summary>
        ///     Gets or sets a command that is executed when the Multiselect Button is tapped. This property is bindable
        /// </summary>
        public ICommand MultiselectCommand
        {
            get => (ICommand)GetValue(MultiselectCommandProperty);
            set => SetValue(MultiselectCommandProperty, value);
        }

        /// <summary>
        ///     Gets or sets a command that is executed when the Filter button is tapped. This property is bindable
        /// </summary>
        public ICommand FilterCommand
        {
            get => (ICommand)GetValue(FilterCommandProperty);
            set => SetValue(FilterCommandProperty, value);
        }

        /// <summary>
        ///     Gets or sets the Title of the header. This property is bindable
        /// </summary>
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        /// <summary>
        ///     Defines whether the MultiselectButton is selected. This property is bindable
        /// </summary>
        public bool IsMultiselectSelected
        {
            get => (bool)GetValue(IsMultiselectSelectedProperty);
            set => SetValue(IsMultiselectSelectedProperty, value);
        }

        /// <summary>
        ///     Defines whether the FilterButton is selected. This property is bindable
        /// </summary>
        public bool IsFilterSelected
        {
            get => (bool)GetValue(IsFilterSelectedProperty);
            set => SetValue(IsFilterSelectedProperty, value);
        }

        /// <summary>
        ///     Defines whether the close button is visible, either in the header or in the button bar. This property is bindable
        /// </summary>
        public bool IsCloseButtonVisible
        {
            get => (bool)GetValue(IsCloseButtonVisibleProperty);
            set => SetValue(IsCloseButtonVisibleProperty, value);
        }

        /// <summary>
        ///     Defines whether the FilterButton is visible in the button bar. This property is bindable
        /// </summary>
        public bool IsFilterButtonVisible
        {
            get => (bool)GetValue(IsFilterButtonVisibleProperty);
            set => SetValue(IsFilterButtonVisibleProperty, value);
        }

        /// <summary>
        ///     Defines whether the MultiselectButton is visible in the button bar. This property is bindable
        /// </summary>
        public bool IsMultiselectButtonVisible
        {
            get => (bool)GetValue(IsMultiselectButtonVisibleProperty);
            set => SetValue(IsMultiselectButtonVisibleProperty, value);
        }

        /// <summary>
        ///     Contains a View that is displayed below the button bar. This property is bindable
        /// </summary>
        public View AdditionalContent
        {
            get => (View)GetValue(AdditionalContentProperty);
            set => SetValue(AdditionalContentProperty, value);
        }

        /// <summary>
        /// Reads the live IsVisible of the three bar buttons, so RecalcMargin must run after their
        /// visibility is set. The null checks return false, instead of throwing, while the named
        /// children are still unassigned.
        /// </summary>
        public bool HasButtonBar => (ButtonClose2?.IsVisible ?? false) || (ButtonFilter?.IsVisible ?? false) || (ButtonMultiselect?.IsVisible ?? false);
        public bool HasAdditionalContent => AdditionalContentView?.Content != null;

        /// <summary>
        ///     Is fired when a close button is tapped.
        /// </summary>
        public event EventHandler Close;

        /// <summary>
        ///     Is fired when the FilterButton in the buttonbar is tapped
        /// </summary>
        public event EventHandler Filter;

        /// <summary>
        ///     Is fired when the MultiselectButton in the Buttonbar is tapped.
        /// </summary>
        public event EventHandler Multiselect;

        public OptionsListHeader()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Spacer heights are derived only from HasButtonBar and HasAdditionalContent. Every case
        /// that changes either of them must call this afterwards.
        /// </summary>
        private void RecalcMargin()
        {
            // Spacing depends on which parts show. Neither part: 14,0,0. Content only: 4,0,10.
            // Button bar only: 0,0,0. Both: 0,10,10. The spacer heights are Spacer1, Spacer2,
            // Spacer3.
            Spacer1.HeightRequest = HasButtonBar ? 0 : HasAdditionalContent ? 4 : 14;
            Spacer2.HeightRequest = HasAdditionalContent && HasButtonBar ? 10 : 0;
            Spacer3.HeightRequest = HasAdditionalContent ? 10 : 0;

        }

        protected override void OnPropertyChanged(string propertyName)
        {
            // The base call runs first so bindings and other PropertyChanged handlers still see
            // every change.
            base.OnPropertyChanged(propertyName);
            // Mirrors bindable values into the named children. Commands are not handled here
            // because the click handlers read them at tap time.
            switch (propertyName)
            {
                case nameof(IsCloseButtonInHeader):
                case nameof(IsCloseButtonVisible):
                    // Both close buttons are hidden first, so at most one is ever shown.
                    // IsCloseButtonInHeader alone shows nothing until IsCloseButtonVisible is
                    // true.
                    ButtonClose.IsVisible = false;
                    ButtonClose2.IsVisible = false;
                    if (IsCloseButtonVisible)
                    {
                        if (IsCloseButtonInHeader)
                            ButtonClose.IsVisible = true;
                        else
                            ButtonClose2.IsVisible = true;
                    }

                    RecalcMargin();
                    break;
                case nameof(IsMultiselectButtonVisible):
                    ButtonMultiselect.IsVisible = IsMultiselectButtonVisible;
                    RecalcMargin();
                    break;
                case nameof(IsFilterButtonVisible):
                    ButtonFilter.IsVisible = IsFilterButtonVisible;
                    RecalcMargin();
                    break;
                // Title and the selected states change no layout, so they skip RecalcMargin.
                case nameof(Title):
                    LblTitle.Text = Title;
                    break;
                case nameof(IsFilterSelected):
                    ButtonFilter.IsSelected = IsFilterSelected;
                    break;
                case nameof(IsMultiselectSelected):
                    ButtonMultiselect.IsSelected = IsMultiselectSelected;
                    break;
                // The delete button sits in the title row, not the button bar, so it does not
                // affect spacing.
                case nameof(HasDeleteButton):
                    ButtonDelete.IsVisible = HasDeleteButton;
                    break;
                case nameof(AdditionalContent):
                    // Content is assigned before IsVisible because HasAdditionalContent reads
                    // AdditionalContentView.Content. Setting null hides the view and removes its
                    // spacing.
                    AdditionalContentView.Content = AdditionalContent;
                    AdditionalContentView.IsVisible = HasAdditionalContent;
                    RecalcMargin();
                    break;
            }
        }

        private void CloseButton_Clicked(object sender, EventArgs e)
        {
            // The Close event is raised before the command. The command runs only when it is set
            // and CanExecute(null) returns true, and it always receives a null parameter. The
            // other click handlers follow the same order.
            Close?.Invoke(this, EventArgs.Empty);
            if (CloseCommand?.CanExecute(null) == true)
                CloseCommand.Execute(null);
        }

        private void ButtonMultiselect_Clicked(object sender, EventArgs e)
        {
            Multiselect?.Invoke(this, EventArgs.Empty);
            if (MultiselectCommand?.CanExecute(null) == true)
                MultiselectCommand.Execute(null);
        }

        private void ButtonFilter_Clicked(object sender, EventArgs e)
        {
            Filter?.Invoke(this, EventArgs.Empty);
            if (FilterCommand?.CanExecute(null) == true)
                FilterCommand.Execute(null);
        }

        private void DeleteButton_Clicked(object sender, EventArgs e)
        {
            Delete?.Invoke(this, EventArgs.Empty);
            if (DeleteCommand?.CanExecute(null) == true)
                DeleteCommand.Execute(null);
        }
    }
}
