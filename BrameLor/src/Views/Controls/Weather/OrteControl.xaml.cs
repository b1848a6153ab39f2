/*
 * Shows a horizontal row of cities taken from the stored weather data, ordered by OrderIndex, with
 * one city marked as selected and scrolled to the center. Selection works in both directions. A
 * tap sets SelectedOrt and the global city, raises SelectedOrtChanged and runs the bound command.
 * A global city change made elsewhere updates SelectedOrt, unless this control caused it.
 * OnPropertyChanged moves the IsSelected flag and recenters. ReloadOrte rebuilds the row whenever
 * weather data is added or removed or the sort order changes, and Dispose undoes every
 * subscription made in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using AppToolsV3.Collections;
using AppToolsV3.Commanding;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using AppToolsV3.Models;
using AppToolsV3.Views.Extensions;
using AppToolsV3.Views.Pages.Interfaces;
using BrameLor.Models;
using BrameLor.Sync.Api;
using BrameLor.Sync.Controller;
using BrameLor.Sync.Models;
using BrameLor.Sync.Models.Dto;
using BrameLor.Views.Controls.MeineOrte;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Weather
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrteControl : ContentView, IDisposable
    {
        private static readonly Logger _logger = new Logger(@"D:\a\1\s\BrameLor\BrameLor\Views\Controls\Weather\OrteControl.xaml.cs");
        /// <summary>
        /// The validator rejects null, so setting SelectedOrt to null fails. ReloadOrte and
        /// OnPropertyChanged read SelectedOrt.Id without a null check.
        /// </summary>
        public static readonly BindableProperty SelectedOrtProperty = BindableProperty.Create("SelectedOrt", typeof(CityDto), typeof(OrteControl), default(CityDto), BindingMode.OneWay, validateValue: (BindableObject bindable, object value) => value != null);
        public static readonly BindableProperty SelectedOrtChangedCommandProperty = BindableProperty.Create("SelectedOrtChangedCommand", typeof(ICommand), typeof(OrteControl), default(ICommand), BindingMode.OneWay);
        public static readonly BindableProperty ScrollPositionProperty = BindableProperty.Create("ScrollPosition", typeof(double), typeof(OrteControl), 0.0, BindingMode.TwoWay);
        /// <summary>
        /// Set only while OnCityClicked runs. The global-city handler checks it so it can skip a
        /// change this control made itself.
        /// </summary>
        private bool _internalSelect;
        private OccupyingCommand _addCommand;
        private OccupyingCommand _editCommand;

        public CityDto SelectedOrt
        {
            get => (CityDto)GetValue(SelectedOrtProperty);
            set => SetValue(SelectedOrtProperty, value);
        }

        public ICommand SelectedOrtChangedCommand
        {
            get => (ICommand)GetValue(SelectedOrtChangedCommandProperty);
            set => SetValue(SelectedOrtChangedCommandProperty, value);
        }

        public event EventHandler<CityDto> SelectedOrtChanged;
        public double ScrollPosition
        {
            get => (double)GetValue(ScrollPositionProperty);
            set => SetValue(ScrollPositionProperty, value);
        }

        /// <summary>
        /// Each child view created for StackLayoutItems gets one of these items as its
        /// BindingContext. CenterSelected relies on this to find the view for a selected item.
        /// </summary>
        private readonly AdvancedObservableCollection<OrtControlVm> _orteViewModels = new AdvancedObservableCollection<OrtControlVm>();

        public OrteControl()
        {
            InitializeComponent();

            // Must come before ReloadOrte, which marks the item whose City.Id matches SelectedOrt.
            SelectedOrt = WetStaticValues.GlobalSelectedCity;

            // No child views exist yet at this point, so the CenterSelected call inside ReloadOrte
            // returns early here.
            ReloadOrte();

            BtnAdd.Command = AddCommand;
            BtnEdit.Command = EditCommand;

            // Only from this point are child views created from the collection and kept in step
            // with it.
            BindableLayout.SetItemsSource(StackLayoutItems, _orteViewModels);

            InitListener();

            void InitListener()
            {
                this.RegisterElementForDispose();

                // Each handler posts its work to the main thread, because it changes the bound
                // collection and its views.
                SyncMessageEvents.WeatherDataAddedEvent.Subscribe(this, () => Device.BeginInvokeOnMainThread(ReloadOrte));

                WetMessageEvents.SortierreihenfolgeChangedEvent.Subscribe(this, () => Device.BeginInvokeOnMainThread(ReloadOrte));

                SyncMessageEvents.WeatherDataRemovedEvent.Subscribe(this, () => Device.BeginInvokeOnMainThread(ReloadOrte));

                WetMessageEvents.GlobalSelectedCityIdChangedEvent.Subscribe(this, () =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (_internalSelect)
                        {
                            return;
                        }

                        SelectedOrt = WetStaticValues.GlobalSelectedCity;
                    });
                });

                // Recentering on resize keeps the selected city in the middle after a layout
                // change.
                SizeChanged += OrteControl_SizeChanged;

                MessagingEvents.ResumeEvent.Subscribe(this, () => { Device.BeginInvokeOnMainThread(() => { CenterSelected(true); }); });
            }
        }

        /// <summary>
        /// ConfigureAwait(true) resumes on the captured context after the 100 ms delay, so
        /// CenterSelected runs there.
        /// </summary>
        private async void OrteControl_SizeChanged(object sender, EventArgs e)
        {
            await Task.Delay(100).ConfigureAwait(true);
            CenterSelected(true);
        }

        private void ReloadOrte()
        {
            // Clears and rebuilds the row, so the views and the selection flag always match the
            // current stored order.
            _orteViewModels.Clear();

            var list = WeatherDataDBController.GetAllWeatherData()
               .OrderBy(x => x.OrderIndex)
               .Select(x => new OrtControlVm(x.City) { OnClicked = OnCityClicked })
               .ToList();

            // First throws if no stored city has SelectedOrt's Id, and also if the list is empty.
            list.First(x => x.City.Id == SelectedOrt.Id).IsSelected = true;

            _orteViewModels.AddRange(list);

            CenterSelected(animated: true);
        }

        /// <summary>
        /// Removes every subscription made in InitListener, plus the SizeChanged handler.
        /// </summary>
        public void Dispose()
        {
            SyncMessageEvents.WeatherDataAddedEvent.Unsubscribe(this);
            WetMessageEvents.SortierreihenfolgeChangedEvent.Unsubscribe(this);
            SyncMessageEvents.WeatherDataRemovedEvent.Unsubscribe(this);
            WetMessageEvents.GlobalSelectedCityIdChangedEvent.Unsubscribe(this);

            MessagingEvents.ResumeEvent.Unsubscribe(this);

            SizeChanged -= OrteControl_SizeChanged;
        }

        /// <summary>
        /// Returns without doing anything if the views are not built yet or no item is selected.
        /// </summary>
        public void CenterSelected(bool animated = true)
        {
            if (StackLayoutItems.Children.Count == 0)
            {
                return;
            }

            var centerView = _orteViewModels.FirstOrDefault(x => x.IsSelected);
            if (centerView == null)
            {
                return;
            }

            CenterSelected(centerView, animated);
        }

        public void CenterSelected(OrtControlVm selected, bool animated = true)
        {
            // Matches by reference. A view model from before a ReloadOrte finds no view, so the
            // method logs and returns.
            var centerView = StackLayoutItems.Children.FirstOrDefault(x => x.BindingContext == selected);
            if (centerView == null)
            {
                _logger.Debug($"CenterSelected: Nichts selektiert");
                return;
            }

            // The scroll task is not awaited. The method returns before the animation finishes.
            ScrollView.ScrollToAsync(centerView, ScrollToPosition.Center, animated);
        }

        /// <summary>
        /// Created lazily on first access. The constructor assigns it to BtnAdd. This command opens
        /// the flyout with OpenNewAndAwaitClose, while EditCommand uses OpenAndAwaitClose.
        /// </summary>
        private OccupyingCommand AddCommand => _addCommand ?? (_addCommand = new OccupyingCommand(async () =>
                                             {
                                                 var flyout = new MeineOrteFlyout((this.GetParentPage() as IFlyoutPage));

                                                 await flyout.OpenNewAndAwaitClose().ConfigureAwait(false);
                                             }));

        private OccupyingCommand EditCommand => _editCommand ?? (_editCommand = new OccupyingCommand(async () => { await new MeineOrteFlyout((this.GetParentPage() as IFlyoutPage)).OpenAndAwaitClose().ConfigureAwait(false); }));

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Clears the old flag before setting the new one, so at most one item is selected. If
            // the new city is not in the row, no item ends up selected.
            if (propertyName == nameof(SelectedOrt))
            {
                var currentlySelected = _orteViewModels.FirstOrDefault(x => x.IsSelected);
                if (currentlySelected != null)
                {
                    currentlySelected.IsSelected = false;
                }

                var newlySelected = _orteViewModels.FirstOrDefault(x => x.City.Id == SelectedOrt.Id);
                if (newlySelected != null)
                {
                    newlySelected.IsSelected = true;

                    CenterSelected(newlySelected, animated: true);
                }
            }

            if (propertyName == nameof(ScrollPosition))
            {
                // Scrolls only when the value differs from the current offset. For example, after
                // the user scrolls to 240, ScrollView_Scrolled sets 240, which equals ScrollX, so
                // no extra scroll is started.
                if (ScrollPosition != ScrollView.ScrollX)
                {
                    ScrollView.ScrollToAsync(ScrollPosition, 0, false);
                }
            }
        }

        private void OnCityClicked(OrtControlVm vm)
        {
            // A tap on the city that is already selected does nothing.
            if (SelectedOrt?.Id == vm.City.Id)
            {
                return;
            }

            _internalSelect = true;

            // Setting SelectedOrt first lets OnPropertyChanged move the flag and center the view
            // before the global city and listeners are updated.
            SelectedOrt = vm.City;
            WetStaticValues.GlobalSelectedCity = vm.City;

            SelectedOrtChanged?.Invoke(this, vm.City);
            // The command runs only when CanExecute returns true for the tapped city.
            if (SelectedOrtChangedCommand?.CanExecute(vm.City) == true)
            {
                SelectedOrtChangedCommand.Execute(vm.City);
            }

            _internalSelect = false;
        }

        private void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            // ScrollPosition binds TwoWay, so every user scroll writes the horizontal offset back
            // to the binding source.
            ScrollPosition = e.ScrollX;
        }
    }
}
