using System;
using AppToolsV3.Commanding;
using AppToolsV3.Views;
using BrameLor.Sync.Api;

namespace BrameLor.Views.Controls.Weather
{
    /// <summary>
    /// A place in the strip of the weather view; a click hands this view model to OnClicked.
    /// </summary>
    public class OrtControlVm : ViewModelBase
    {
        private bool _isSelected;

        public OrtControlVm(CityDto city)
        {
            City = city;
            ClickedCommand = new OccupyingCommand(() => OnClicked?.Invoke(this));
        }

        public CityDto City { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public Action<OrtControlVm> OnClicked { get; set; }

        public OccupyingCommand ClickedCommand { get; }
    }
}
