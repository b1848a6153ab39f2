/*
 * Wraps one place result for a list, built either from a search feature or from a stored result.
 * Each constructor sets exactly one source and fixes Type to match. The display string, name and
 * postal code are read from that source on first access and then cached. Clicking passes this item
 * to the owner's callback.
 */
using System;
using System.Threading.Tasks;
using AppToolsV3.Commanding;
using AppToolsV3.Views;
using BrameLor.Sync.Api;

namespace BrameLor.Views.Controls.MeineOrte.SearchOrt
{
    public class OrtResultItemVm : ViewModelBase
    {
        /// <summary>
        /// Supplied by the owner; it gets this item back when ClickCommand runs.
        /// </summary>
        private readonly Func<OrtResultItemVm, Task> _onSelected;
        public OSMFeature OSMFeature { get; }
        public ResultDto ResultDto { get; }

        private string _displayString;
        private string _displayName;
        private string _postleitzahl;

        public string DisplayString
        {
            get
            {
                // A null field means not read yet. If the source itself returns null, it is read
                // again on every access.
                if (_displayString != null) { return _displayString; }

                // Type picks the source, since only the one the constructor set is non-null.
                if (Type == ResultType.Search)
                    return _displayString = OSMFeature.ToDisplayString();
                else
                    return _displayString = ResultDto.ToDisplayString();
            }
        }

        public string DisplayName
        {
            get
            {
                if (_displayName != null) { return _displayName; }

                if (Type == ResultType.Search)
                    return _displayName = OSMFeature.ToDisplayName();
                else
                    return _displayName = ResultDto.ToDisplayName();
            }
        }

        public string Postleitzahl
        {
            get
            {
                if (_postleitzahl != null) { return _postleitzahl; }

                // Search results take the postcode from the feature properties, and stored results
                // take it from the city's zip.
                if (Type == ResultType.Search)
                    return _postleitzahl = OSMFeature.Properties.Postcode;
                else
                    return _postleitzahl = ResultDto.City.Zip;
            }
        }

        /// <summary>
        /// Only results built from a ResultDto show the location marker.
        /// </summary>
        public bool HasLocationMarker => Type == ResultType.Location;
        public ResultType Type { get; }

        public OrtResultItemVm(OSMFeature result, Func<OrtResultItemVm, Task> onSelected)
        {
            OSMFeature = result;
            _onSelected = onSelected;
            Type = ResultType.Search;
        }

        public OrtResultItemVm(ResultDto result, Func<OrtResultItemVm, Task> onSelected)
        {
            ResultDto = result;
            _onSelected = onSelected;
            Type = ResultType.Location;
        }

        /// <summary>
        /// A new command is created on each read of this property.
        /// </summary>
        public OccupyingCommand ClickCommand => new OccupyingCommand(() => _onSelected(this));

        public enum ResultType
        {
            Search,
            Location
        }
    }
}
