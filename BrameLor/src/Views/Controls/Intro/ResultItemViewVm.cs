/*
 * Holds one list entry that wraps either a search feature or a location result; the constructor
 * used sets Type, which picks the object Name reads and whether a location marker shows. Clicking
 * hands the item itself to the async callback supplied by the owner.
 */
using System;
using System.Threading.Tasks;
using AppToolsV3.Commanding;
using AppToolsV3.Views;
using BrameLor.Sync.Api;

namespace BrameLor.Views.Controls.Intro
{
    public class ResultItemViewVm : ViewModelBase
    {
        private readonly Func<ResultItemViewVm, Task> _onSelected;
        public ResultType Type { get; }
        public OSMFeature OSMFeature { get; }
        public ResultDto ResultDto { get; }
        /// <summary>
        /// Only the object matching Type is set, so Name reads that one and leaves the other, which
        /// stays null, untouched.
        /// </summary>
        public string Name => Type == ResultType.Search ? OSMFeature.ToDisplayString() : ResultDto.ToDisplayString();
        public bool HasLocationMarker => Type == ResultType.Location;

        public ResultItemViewVm(OSMFeature result, Func<ResultItemViewVm, Task> onSelected)
        {
            OSMFeature = result;
            _onSelected = onSelected;
            Type = ResultType.Search;
        }

        public ResultItemViewVm(ResultDto result, Func<ResultItemViewVm, Task> onSelected)
        {
            ResultDto = result;
            _onSelected = onSelected;
            Type = ResultType.Location;
        }
        /// <summary>
        /// Each read of this property builds a new command around the same callback.
        /// </summary>
        public OccupyingCommand ClickCommand => new OccupyingCommand(() => _onSelected(this));

        public enum ResultType
        {
            Search,
            Location
        }
    }
}
