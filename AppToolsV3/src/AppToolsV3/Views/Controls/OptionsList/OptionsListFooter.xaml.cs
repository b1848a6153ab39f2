/*
 * A footer control for an options list, built on PancakeView, whose XAML supplies the
 * ButtonSubmit, BoxViewSubmit and LblTitle children. Five bindable properties hold its state, and
 * OnPropertyChanged copies changes to four of them (all but SubmitCommand) into those children. A
 * submit click raises the Submit event first and then runs SubmitCommand, so a page can react by
 * handler, by command or both.
 */
using System;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace AppToolsV3.Views.Controls.OptionsList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OptionsListFooter : PancakeView
    {
        #region Static Members
        /// <summary>
        /// Defaults to true; only the visibility of ButtonSubmit follows it.
        /// </summary>
        public static readonly BindableProperty HasSubmitButtonProperty =
            BindableProperty.Create(
                nameof(HasSubmitButton),
                typeof(bool),
                typeof(OptionsListFooter),
                true,
                BindingMode.OneWay);

        /// <summary>
        /// Affects only the title label's text color.
        /// </summary>
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(
                nameof(TextColor),
                typeof(Color),
                typeof(OptionsListFooter),
                StaticValues.MRGreen,
                BindingMode.OneWay);

        /// <summary>
        /// Switches the button and BoxViewSubmit together.
        /// </summary>
        public static readonly BindableProperty IsSubmitEnabledProperty =
            BindableProperty.Create(
                nameof(IsSubmitEnabled),
                typeof(bool),
                typeof(OptionsListFooter),
                true,
                BindingMode.OneWay);

        /// <summary>
        /// With the null default, a click only raises Submit.
        /// </summary>
        public static readonly BindableProperty SubmitCommandProperty =
            BindableProperty.Create(
                nameof(SubmitCommand),
                typeof(ICommand),
                typeof(OptionsListFooter),
                null,
                BindingMode.OneWay);

        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(
                nameof(Title),
                typeof(string),
                typeof(OptionsListFooter),
                null,
                BindingMode.OneWay);
        #endregion

        #region Events
        public event EventHandler Submit;
        #endregion

        #region Properties
        public bool HasSubmitButton
        {
            get { return (bool)GetValue(HasSubmitButtonProperty); }
            set { SetValue(HasSubmitButtonProperty, value); }
        }

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public bool IsSubmitEnabled
        {
            get { return (bool)GetValue(IsSubmitEnabledProperty); }
            set { SetValue(IsSubmitEnabledProperty, value); }
        }

        public ICommand SubmitCommand
        {
            get { return (ICommand)GetValue(SubmitCommandProperty); }
            set { SetValue(SubmitCommandProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        #endregion

        #region Constructors
        public OptionsListFooter()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Children are updated only when a value actually changes, so until a property is set to
        /// something other than its default, each child keeps whatever its XAML gives it.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
            {
                case nameof(HasSubmitButton):
                    ButtonSubmit.IsVisible = HasSubmitButton;
                    break;
                case nameof(IsSubmitEnabled):
                    // The chained assignment keeps both views' enabled state identical.
                    ButtonSubmit.IsEnabled = BoxViewSubmit.IsEnabled = IsSubmitEnabled;
                    break;
                case nameof(Title):
                    LblTitle.Text = Title;
                    break;
                case nameof(TextColor):
                    LblTitle.TextColor = TextColor;
                    break;
            }
        }

        void ButtonSubmit_Clicked(object sender, EventArgs e)
        {
            // Handlers run before the command, and regardless of whether it can execute.
            Submit?.Invoke(this, EventArgs.Empty);

            // Comparing with true makes a null command count as not executable; the command always
            // receives a null parameter.
            if (SubmitCommand?.CanExecute(null) == true)
                SubmitCommand.Execute(null);
        }
        #endregion
    }
}
