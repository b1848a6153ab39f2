/*
 * Builds and edits the list behind a "my places" flyout: one item per stored weather-data record,
 * sorted by OrderIndex, then three fixed trailing items (add, done, blank). Deleting a place,
 * adding one through a search flyout, or dragging items rewrites each place's OrderIndex to its
 * list position, saves only the changed records and announces the new order. Delete buttons are
 * hidden while only one place remains. Every index loop casts the first Count minus _otherVmsCount
 * items to OrtControlVm, so that count must match what ReloadVms appends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AppToolsV3.Collections;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using AppToolsV3.Views;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Extensions;
using AppToolsV3.Views.Pages.Interfaces;
using BrameLor.Models;
using BrameLor.Sync.Controller;
using BrameLor.Sync.Models.Dto;
using BrameLor.Views.Controls.MeineOrte.SearchOrt;
using Xamarin.Forms;
using static AppToolsV3.Helpers.Extensions.FlyoutExtensions;

namespace BrameLor.Views.Controls.MeineOrte
{
    public class MeineOrteControlVm : ViewModelBase
    {
        private static readonly Logger _logger = new Logger();

        private readonly MeineOrteControl _control;
        private readonly IFlyoutPage _flyoutPage;
        /// <summary>
        /// Number of non-place items at the end of ViewModels; set only in ReloadVms.
        /// </summary>
        private int _otherVmsCount;

        public MeineOrteControlVm(MeineOrteControl control, IFlyoutPage flyoutPage)
        {
            _control = control;
            _flyoutPage = flyoutPage;
            // ReloadVms must run first because UpdateDeleteButtons reads _otherVmsCount, which
            // ReloadVms sets.
            ReloadVms();
            UpdateDeleteButtons();

            // After a drag-and-drop reorder, the new list positions are written back as OrderIndex
            // values.
            control.ListViewItems.DragAndDropEndedCommand = new Command(UpdateOrderIndices);
        }

        public AdvancedObservableCollection<ViewModelBase> ViewModels { get; } = new AdvancedObservableCollection<ViewModelBase>();

        public void ReloadVms()
        {
            ViewModels.Clear();

            var addElements = WeatherDataDBController.GetAllWeatherData()
                                                     .OrderBy(x => x.OrderIndex)
                                                     .Select(x => new OrtControlVm(x)
                                                     {
                                                         OnDelete = OnDeleteOrt
                                                     });

            ViewModels.AddRange(addElements);

            ViewModels.Add(new AddOrtControlVm
            {
                OnAddOrt = OnAddOrt
            });

            ViewModels.Add(new DoneControlVm
            {
                OnDone = OnDone
            });

            ViewModels.Add(new BlankVm());

            // Must equal the three items appended above; change both together.
            _otherVmsCount = 3;
        }

        private void UpdateOrderIndices()
        {
            var updateWeatherData = new List<WeatherDataDto>();
            // Example: with places A, B, C and three trailing items, Count is 6 and i runs 0 to 2;
            // if B was dragged to the top, B and A get new indices and are saved, while C keeps 2
            // and is skipped.
            for (var i = 0; i < ViewModels.Count - _otherVmsCount; i++)
            {
                var ortVm = (OrtControlVm)ViewModels[i];

                if (ortVm.WeatherData.OrderIndex != i)
                {
                    ortVm.WeatherData.OrderIndex = i;
                    updateWeatherData.Add(ortVm.WeatherData);
                }
            }

            if (updateWeatherData.Count > 0)
            {
                WeatherDataDBController.UpdateWeatherData(updateWeatherData);

                // Sent only when at least one index actually changed.
                WetMessageEvents.SortierreihenfolgeChangedEvent.Send(this);
            }
        }

        private void UpdateDeleteButtons()
        {
            // Delete shows only with two or more places: one place plus three trailing items gives
            // 4, below the required 5.
            var showDelete = ViewModels.Count >= 2 + _otherVmsCount;
            for (var i = 0; i < ViewModels.Count - _otherVmsCount; i++)
            {
                ((OrtControlVm)ViewModels[i]).IsDeleteHidden = !showDelete;
            }
        }

        private void OnDeleteOrt(OrtControlVm vm)
        {
            // Keeps at least one place, so the last place cannot be removed.
            if (ViewModels.Count <= 1 + _otherVmsCount)
                return;

            ViewModels.Remove(vm);

            // Wenn wir der gerade ausgewählter Ort sind, dann auf den nächsten wechseln
            if (WetStaticValues.GlobalSelectedCityId == vm.City.Id)
            {
                // The guard above leaves at least one place ahead of the trailing items, so the
                // first item is always an OrtControlVm here.
                WetStaticValues.GlobalSelectedCity = ((OrtControlVm)ViewModels.First()).City;
            }

            WeatherDataDBController.DeleteCity(vm.City);

            // Closes the gap left by the removed place so indices run contiguously from zero
            // again.
            UpdateOrderIndices();
            UpdateDeleteButtons();
        }

        public async Task OnAddOrt()
        {
            var ortSearchView = new OrtSearchView();

            ortSearchView.BindingContext = new OrtSearchViewVm(_flyoutPage, ortSearchView, weatherData =>
            {
                // Uns dürfte es nicht interessieren, wenn bereits ein Ort dabei ist, welcher bereits angezeigt wird
                var isAlreadyAdded = ViewModels.OfType<OrtControlVm>().Any(x => x.City.Id == weatherData.City.Id);
                if (isAlreadyAdded)
                    return;

                // Collection changes and list updates are posted to the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Inserting before the trailing items makes the new place the last place.
                    ViewModels.Insert(ViewModels.Count - _otherVmsCount, new OrtControlVm(weatherData)
                    {
                        OnDelete = OnDeleteOrt
                    });

                    // Moves the list to its final item.
                    _control.ListViewItems.CurrentIndex = ViewModels.Count - 1;

                    UpdateOrderIndices();
                    UpdateDeleteButtons();
                });
            });

            // Completes only when the search flyout closes; the callback above may already have
            // added a place by then.
            await new FlyoutControl("Ort suchen", _flyoutPage)
            {
                SafeAreaMode = FlyoutControl.SafeAreaModes.Both,
                InnerContent = ortSearchView

            }.OpenAndAwaitClose().ConfigureAwait(false);
        }

        private Task OnDone()
        {
            // Closes the enclosing flyout, found by walking up from the control.
            var flyout = _control.GetParentOfType<FlyoutControl>();
            return flyout.CloseAsync();
        }
    }

    public class MeineOrteFlyout : FlyoutControl
    {
        private readonly MeineOrteControl _content;

        public MeineOrteFlyout(IFlyoutPage flyoutPage) : base("Meine Orte", flyoutPage)
        {
            SafeAreaMode = SafeAreaModes.Both;
            _content = new MeineOrteControl(flyoutPage);
            InnerContent = _content;
        }

        public async Task OpenNewAndAwaitClose()
        {
            // Uses the content's BindingContext as a MeineOrteControlVm and starts the place
            // search, returning when that search flyout closes.
            await ((MeineOrteControlVm)_content.BindingContext).OnAddOrt().ConfigureAwait(false);
        }
    }
}
