/*
 * View model for the app's side menu. The constructor's LoadItems pass turns each item's bare icon
 * file name into a full resource path. Plain items run their OnTapped delegate through
 * TappedCommand, while expander items use their tap to show or hide extra content.
 */
using AppToolsV3;
using AppToolsV3.Commanding;
using AppToolsV3.Helpers;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Services;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Pages.Interfaces;
using BrameLor.Views.Controls.Help;
using BrameLor.Views.Controls.Menu.Items;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BrameLor.Views.Controls.Menu
{
    public class MenuViewVm : AppToolsV3.Views.ViewModelBase
    {
        public class MenuItemVm : AppToolsV3.Views.ViewModelBase
        {
            private string _title;
            public string Title { get => _title; set => SetProperty(ref _title, value); }
            public string IconPath { get; set; }
            public Func<Task> OnTapped { get; set; }
            /// <summary>
            /// A new command is built on every read, wrapping whatever OnTapped holds at that
            /// moment.
            /// </summary>
            public OccupyingCommand TappedCommand => new OccupyingCommand(OnTapped);
        }

        public class MenuItemExpanderVm : MenuItemVm
        {
            /// <summary>
            /// Object initializers run after this constructor, so an expander that also set
            /// OnTapped would replace the toggle.
            /// </summary>
            public MenuItemExpanderVm()
            {
                OnTapped = async () =>
                {
                    IsExpanded = !IsExpanded;
                };
            }
            private bool _isExpanded;
            public bool IsExpanded { get => _isExpanded; set => SetProperty(ref _isExpanded, value); }
            public Xamarin.Forms.View Content { get; set; }
        }

        private readonly MenuView _view;

        /// <summary>
        /// Field initializers run before the constructor body, so every item exists when LoadItems
        /// adds the path prefix. The help entry casts the active page to IFlyoutPage and throws if
        /// that page does not implement it.
        /// </summary>
        public List<MenuItemVm> MenuItems { get; } = new List<MenuItemVm>
        {
            new MenuItemVm{ Title = "Hilfe", IconPath = "hilfe_white.svg", OnTapped = () => new HelpAndInfoFlyout((IFlyoutPage)PageHelper.GetCurrentlyActivePage()).OpenAndAwaitClose()},
            new MenuItemVm{ Title = "App bewerten", IconPath = "app_bewerten_white.svg", OnTapped = async () => AppService.Instance.OpenAppStore()},
            new MenuItemVm{ Title = "App empfehlen", IconPath = "app_empfehlen_white.svg", OnTapped = () => Share.RequestAsync(new ShareTextRequest("Wetter | Landhof")
                {
                    Title = "Wetter | Landhof",
                    Subject = "Wetter | Landhof",
                    Text = "Hi, probier doch mal die App \"Wetter | Landhof\". Die is echt gut!" + Environment.NewLine.Times(2) + AppService.Instance.GetAppstoreLink()
                })},
            new MenuItemExpanderVm{ Title = "Rechtliches", IconPath = "rechtliches_white.svg", Content= new RechtlichesView()},
            new MenuItemVm{ Title = "App-Einstellungen", IconPath = "app_einstellungen_white.svg", OnTapped = async () => AppInfo.ShowSettingsUI()},
            new MenuItemVm{ Title = "Kontakt & Feedback", IconPath = "contact_feedback.svg", OnTapped = () => Email.ComposeAsync(new EmailMessage("Wetter | LH – Kontakt & Feedback", null, "apps@landhof.example"))},
        };
        public MenuViewVm(MenuView view)
        {
            _view = view;
            LoadItems();
        }

        /// <summary>
        /// Each view model builds its own list, so the prefix is added once per list. A second call
        /// would add it twice, e.g. "hilfe_white.svg" becomes
        /// "BrameLor.Resources.Svg.Menu.hilfe_white.svg".
        /// </summary>
        private void LoadItems()
        {
            foreach (var i in MenuItems)
            {
                i.IconPath = "BrameLor.Resources.Svg.Menu." + i.IconPath;
            }
        }

        public string VersionString => StaticValues.Version;
        /// <summary>
        /// Only the top safe-area inset is applied; left, right and bottom stay zero.
        /// </summary>
        public Xamarin.Forms.Thickness SafeAreaInsets => new Xamarin.Forms.Thickness(0, StaticValues.SafeAreaInsets.Top, 0, 0);
    }
}
