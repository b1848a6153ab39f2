/*
 * Bottom navigation bar with three buttons: each click handler sets SelectedPage, and the
 * property-change override responds by sliding the Bogen element under the chosen button. It then
 * runs that entry's ClickedCommand on the view model and notifies listeners through the
 * SelectedPageChanged event and the bindable SelectedPageChangedCommand. The constructor sets that
 * view model as the binding context and, when a safe-area service reports insets, grows the
 * background and raises the content by the bottom inset.
 */
using AppToolsV3.Services;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BottomNavigationControl
    {
        /// <summary>
        /// Duration in milliseconds of the Bogen slide animation.
        /// </summary>
        private const int _animationTime = 500;

        public static readonly BindableProperty SelectedPageChangedCommandProperty =
            BindableProperty.Create("SelectedPageChangedCommand", typeof(ICommand), typeof(BottomNavigationControl), null, BindingMode.OneWay);

        public ICommand SelectedPageChangedCommand
        {
            get { return (ICommand)GetValue(SelectedPageChangedCommandProperty); }
            set { SetValue(SelectedPageChangedCommandProperty, value); }
        }

        public event EventHandler<MenuPage> SelectedPageChanged;

        public static readonly BindableProperty SelectedPageProperty =
            BindableProperty.Create("SelectedPage", typeof(MenuPage), typeof(BottomNavigationControl), null, BindingMode.OneWay);

        public MenuPage SelectedPage
        {
            get { return (MenuPage)GetValue(SelectedPageProperty); }
            set { SetValue(SelectedPageProperty, value); }
        }

        public BottomNavigationControl()
        {
            InitializeComponent();

            // OnPropertyChanged casts BindingContext back to this view model, so replacing the
            // binding context from outside breaks the selection switch.
            BindingContext = new BottomNavigationControlVm(this);

            InitSafeArea();
        }

        private void InitSafeArea()
        {
            // Leaves the XAML sizes as they are when there is no service instance or it returns no
            // insets.
            var SafeAreaInsets = SafeAreaService.Instance?.GetSafeAreaInsets();

            if (SafeAreaInsets is null)
                return;

            // With a bottom inset of 34, the background becomes 60 + 34 = 94 tall and the content
            // grid gets a 34 bottom margin, which keeps the buttons above the inset.
            BoxViewBg.HeightRequest = 60 + SafeAreaInsets.Value.Bottom;
            GridContent.Margin = new Thickness(0, 0, 0, SafeAreaInsets.Value.Bottom);
        }

        void MoveBogenToPosition(MenuPage page)
        {
            // The enum's ordinal is the slot index: Menue is 2, so with buttons 120 wide the
            // element slides to X = 240. Every slot uses BtnTag's width, so all buttons are
            // assumed to be the same width.
            int pos = (int)page;

            double btnWidth = BtnTag.Width;

            Bogen.TranslateTo(pos * btnWidth, Bogen.TranslationY, _animationTime, Easing.CubicOut);
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Only SelectedPage changes drive navigation; changes to other properties just go to
            // the base.
            if (propertyName == nameof(SelectedPage))
            {
                MoveBogenToPosition(SelectedPage);

                var bindingContext = BindingContext as BottomNavigationControlVm;

                switch (SelectedPage)
                {
                    case MenuPage.Tag:
                        bindingContext.TagVm.ClickedCommand.Execute();
                        break;
                    case MenuPage.Tage:
                        bindingContext.TageVm.ClickedCommand.Execute();
                        break;
                    case MenuPage.Menue:
                        bindingContext.MenuVm.ClickedCommand.Execute();
                        break;
                    default:
                        // Any value other than the three listed pages throws, so each new page
                        // needs its own case here.
                        throw new NotImplementedException(SelectedPage.ToString());
                }

                SelectedPageChanged?.Invoke(this, SelectedPage);

                // The command runs only when it is bound and allows execution; a null command
                // counts as not executable.
                if (SelectedPageChangedCommand?.CanExecute(SelectedPage) ?? false)
                {
                    SelectedPageChangedCommand.Execute(SelectedPage);
                }
            }
        }

        public enum MenuPage
        {
            Tag,
            Tage,
            Menue
        }

        private void BtnTag_Clicked(object sender, EventArgs e)
        {
            SelectedPage = MenuPage.Tag;
        }

        private void BtnTage_Clicked(object sender, EventArgs e)
        {
            SelectedPage = MenuPage.Tage;
        }

        private void BtnMenu_Clicked(object sender, EventArgs e)
        {
            SelectedPage = MenuPage.Menue;
        }
    }
}
