/*
 * Wraps one WeatherDataDto as a place-list entry and shows its display postcode and name. Deleting
 * is handed back to the owner: the delete command passes this instance to whatever OnDelete
 * callback is assigned.
 */
using System;
using AppToolsV3.Commanding;
using AppToolsV3.Views;
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Dto;

namespace BrameLor.Views.Controls.MeineOrte
{
    public class OrtControlVm : ViewModelBase
    {
        private bool _isDeleteHidden;

        public Action<OrtControlVm> OnDelete { get; set; }

        public WeatherDataDto WeatherData { get; }
        public CityDto City { get; }

        public string PlzString => WeatherData.DisplayPlz;

        public string NameString => WeatherData.DisplayName;

        public bool IsDeleteHidden
        {
            get => _isDeleteHidden;
            set => SetProperty(ref _isDeleteHidden, value);
        }

        public OrtControlVm(WeatherDataDto weatherData)
        {
            City = weatherData.City;
            WeatherData = weatherData;
        }

        /// <summary>
        /// A new command is built on each read. If OnDelete is not set, running it does nothing.
        /// </summary>
        public OccupyingCommand DeleteCommand => new OccupyingCommand(
            () =>
            {
                OnDelete?.Invoke(this);
            });
    }
}
