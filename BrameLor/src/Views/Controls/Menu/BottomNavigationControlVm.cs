/*
 * Backs a bottom navigation bar whose three buttons act as a single-choice group, plus a command
 * that opens a filter menu in a flyout. Each button marks itself active when clicked, then calls
 * back into this parent, which clears the other two; the first button starts active.
 */
using System;
using System.Threading.Tasks;
using AppToolsV3.Commanding;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Views;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Extensions;
using AppToolsV3.Views.Pages.Interfaces;

namespace BrameLor.Views.Controls.Menu
{
    public class BottomNavigationControlVm : ViewModelBase
    {
        private readonly BottomNavigationControl _control;

        public NavigationButtomVm TagVm { get; }
        public NavigationButtomVm TageVm { get; }
        public NavigationButtomVm MenuVm { get; }

        public BottomNavigationControlVm(BottomNavigationControl control)
        {
            _control = control;
            TagVm = new NavigationButtomVm
            {
                OnClicked = OnButtonClicked,
                IsActive = true,
            };
            TageVm = new NavigationButtomVm
            {
                OnClicked = OnButtonClicked
            };

            MenuVm = new NavigationButtomVm
            {
                OnClicked = OnButtonClicked
            };
        }

        /// <summary>
        /// A new command is built on each read of this property, since it is expression-bodied.
        /// </summary>
        public OccupyingCommand ZahnradCommand => new OccupyingCommand(async () =>
        {
            var view = new FilterMenuView();
            var flyout = new FlyoutControl("Zahnrad Menü", _control.GetParentPage() as IFlyoutPage)
            {
                InnerContent = view,
                SafeAreaMode = FlyoutControl.SafeAreaModes.None
            };
            // The menu's close callback collapses this flyout, so the await below ends when the
            // menu asks to close.
            view.BindingContext = new FilterMenuViewVm(view, () => flyout.SetIsExpandedAsync(false));

            await flyout.OpenAndAwaitClose().ConfigureAwait(false);
        });

        /// <summary>
        /// Compares by reference and leaves the clicked button alone, as its command already set it
        /// active; clicking MenuVm clears TagVm and TageVm, leaving one active.
        /// </summary>
        public void OnButtonClicked(NavigationButtomVm vm)
        {
            if (vm != TagVm)
                TagVm.IsActive = false;
            if (vm != TageVm)
                TageVm.IsActive = false;
            if (vm != MenuVm)
                MenuVm.IsActive = false;
        }

        public class NavigationButtomVm : ViewModelBase
        {
            private bool _isActive;

            public bool IsActive
            {
                get => _isActive;
                set => SetProperty(ref _isActive, value);
            }

            public Action<NavigationButtomVm> OnClicked { get; set; }

            public OccupyingCommand ClickedCommand => new OccupyingCommand(() =>
            {
                // Set before the callback so the parent only clears the other buttons; OnClicked
                // must be assigned before the command runs.
                IsActive = true;
                OnClicked(this);
            });
        }
    }
}
