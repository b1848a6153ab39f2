/*
 * Backs a selectable option list. The constructor takes the full item list and optional
 * collections, points each item's selection and edit callbacks at this class, and builds a sorted,
 * searchable view in Items (and, when collections exist, in Groups). Selection changes go through
 * OnItemSelected or OnCollectionSelected. These refresh the select-all flag and footer, then
 * either submit through OnSubmit/OnSubmitCollection or open the config's detail page. The flags
 * _isInit, _isItemUpdate and _isCollectionUpdate make each handler return early during
 * construction or while the other handler is running. OnSubmit is called directly, so it must be
 * set before any item can submit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AppToolsV3.Collections;
using AppToolsV3.Commanding;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.ViewModels;
using Forms9Patch;
using P42.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AppToolsV3.Views.Controls.OptionsList
{
    public class OptionsListControlVm : ViewModelBase
    {
        #region instance variables
        private readonly OptionsListControl _control;
        private readonly List<SelectionVm> _allItems = new List<SelectionVm>();
        readonly List<CollectionItemVm> _collections = new List<CollectionItemVm>();
        /// <summary>
        /// Stays true until the end of the constructor, so both selection handlers return early
        /// while items and collections are being wired up.
        /// </summary>
        private bool _isInit = true;
        private bool _isMultiselect;
        private readonly OptionsListConfig _config;
        /// <summary>
        /// Set while OnCollectionSelected selects a collection's items, so OnItemSelected ignores
        /// those changes.
        /// </summary>
        private bool _isCollectionUpdate;
        /// <summary>
        /// Set while OnItemSelected runs, so OnCollectionSelected ignores changes made during that
        /// time.
        /// </summary>
        private bool _isItemUpdate;
        private bool _isSearchFieldVisible;
        #endregion


        #region properties
        public Action OnClose { get; set; }
        public Func<List<SelectionVm>, Task> OnSubmit { get; set; }
        public Func<List<SelectionVm>, OptionsListConfig.CollectionItem, Task> OnSubmitCollection { get; set; }

        public bool IsMultiselect
        {
            get => _isMultiselect;
            set => SetProperty(ref _isMultiselect, value);
        }

        public string Title =>
            _config.SelectionMode == OptionsListConfig.SelectionModes.Single
                    ? _config.SingleName + " auswählen"
                    : _config.MultipleName + " auswählen";

        public string FooterText
        {
            get
            {
                // Counts over _allItems, not the filtered Items, so selected items hidden by a
                // search still count. A count of 1 uses SingleName; 0 or 3 use MultipleName, e.g.
                // "3 <MultipleName> übernehmen".
                int count = _allItems.Count(x => x.IsSelected);
                return count == 1
                    ? "1 " + _config.SingleName + " übernehmen"
                    : count.ToString() + " " + _config.MultipleName + " übernehmen";
            }
        }

        /// <summary>
        /// Like FooterText, this checks the whole list, so a selection hidden by the search still
        /// enables submitting.
        /// </summary>
        public bool IsSubmitEnabled => IsAllowEmpty || _allItems.Count(x => x.IsSelected) > 0;

        public bool IsAllowEmpty { get; set; }

        public AdvancedObservableCollection<SelectionVm> Items { get; } = new AdvancedObservableCollection<SelectionVm>();

        public AdvancedObservableCollection<CollectionVm> Groups { get; } = new AdvancedObservableCollection<CollectionVm>();

        public bool IsMultiselectVisible
            => _config.SelectionMode == OptionsListConfig.SelectionModes.Multi && _config.OpenDetails == null;

        public bool IsFooterVisible => _config.SelectionMode == OptionsListConfig.SelectionModes.Multi;

        public bool HasCollections { get; }
            
        public bool NotHasCollections => !HasCollections;

        public bool HasInfo => _config.Infotext != null && _config.OnInfoClicked != null && !IsSearchFieldVisible;

        public string InfoText => _config.Infotext;

        public bool IsSearchFieldVisible { 
            get => _isSearchFieldVisible;
            set => SetProperty(ref _isSearchFieldVisible, value, nameof(IsSearchFieldVisible), nameof(HasInfo));
        }
        #endregion


        #region constructors

        public OptionsListControlVm(OptionsListControl                control, 
                                    OptionsListConfig                 config, 
                                    List<SelectionVm>                 items, 
                                    List<CollectionItemVm>            collections = null)
        {
            _control = control;
            _config = config;
            
            // The caller's list replaces the initializer's list and is shared by reference, not
            // copied.
            _allItems = items;
            _allItems.ForEach(vm =>
            {
                vm.OnSelected = OnItemSelected;
                if (vm.HasEditButton)
                    vm.OnEdit = vm2 => OpenDetailPage(vm2, false);
            });
            ReloadItems(_allItems);

            if (collections?.Count > 0)
            {
                HasCollections = true;
                // Collections force multi selection, and this changes the config object passed in
                // by the caller.
                _config.SelectionMode = OptionsListConfig.SelectionModes.Multi;
                
                // Collections are ordered as selected ones first, then unselected favorites, then
                // the rest, each part sorted by title.
                var (selected, notSelected) = collections.Split(x => x.IsSelected);

                // selected
                _collections.AddRange(selected.OrderBy(x => x.Title));

                // not selected
                var (favorites, notFavorites) = notSelected.Split(x => x.IsFavorite);
                _collections.AddRange(favorites.OrderBy(x => x.Title));
                _collections.AddRange(notFavorites.OrderBy(x => x.Title));
                _collections.ForEach(x => x.OnSelected = OnCollectionSelected); 
                ReloadGroups();
            }

            UpdateMultiselect();
            _isInit = false;
        }

        /// <summary>
        /// Builds the display order. In Multi mode, selected items come first, then favorites, then
        /// the rest. Otherwise only favorites and then the rest. Each part is sorted by title.
        /// Example in Multi mode: B selected, A favorite, C plain gives B, A, C.
        /// </summary>
        void ReloadItems(IEnumerable<SelectionVm> items)
        {
            var orderedItems = new List<SelectionVm>();

            void OrderFavorites(IEnumerable<SelectionVm> itemsToSplitFavorites)
            {
                var (favorites, notFavorites) = itemsToSplitFavorites.Split(x => x.IsFavorite);
                orderedItems.AddRange(favorites.OrderBy(x => x.Title));
                orderedItems.AddRange(notFavorites.OrderBy(x => x.Title));
            }

            if (_config.SelectionMode == OptionsListConfig.SelectionModes.Multi)
            {
                var (selected, notSelected) = items.Split(x => x.IsSelected);
                orderedItems.AddRange(selected.OrderBy(x => x.Title));
                OrderFavorites(notSelected);
            }
            else
                OrderFavorites(items);

            Items.ReplaceAll(orderedItems);
        }

        void ReloadGroups()
        {
            // The second group wraps Items itself, so groups are rebuilt after every reload to
            // match the current filter.
            if (!HasCollections) return;
            var groups = new List<CollectionVm>
            {
                new CollectionVm("Mischungen", _collections),
                new CollectionVm(_config.MultipleName, Items)
                
            };
            Groups.ReplaceAll(groups);
        }

        void UpdateMultiselect()
        {
            // An empty list gives false, so the select-all toggle is never on for an empty search
            // result. A collection counts as selected only when all of its items are selected.
            IsMultiselect = Items.Count > 0 && Items.All(x => x.IsSelected);
            _collections?.ForEach(x => x.IsSelected = x.Collection.All(y => y.IsSelected));
        }
        #endregion


        #region commands

        /// <summary>
        /// Each read of a command property creates a new command instance.
        /// </summary>
        public OccupyingCommand CloseCommand => new OccupyingCommand(() => OnClose?.Invoke());

        public OccupyingCommand SubmitCommand
            => new OccupyingCommand(async () =>
                                    {
                                        KeyboardService.Hide();
                                        // Submits selected items from the whole list, including
                                        // ones hidden by the current search.
                                        await OnSubmit(_allItems.Where(x => x.IsSelected).ToList()).ConfigureAwait(false);
                                    });

        public OccupyingCommand MultiselectCommand
            => new OccupyingCommand(() =>
                                    {
                                        // Acts only on the displayed Items. If all are selected
                                        // they are cleared, otherwise all are selected.
                                        if (Items.All(x => x.IsSelected))
                                            Items.ForEach(x => x.IsSelected = false);
                                        else
                                            Items.ForEach(x => x.IsSelected = true);
                                    });

        public OccupyingCommand SearchCommand
            => new OccupyingCommand(obj =>
            {
                // Any parameter other than TextChangedEventArgs is ignored.
                if (!(obj is TextChangedEventArgs args)) return;

                var searchString = args.NewTextValue;
                if (string.IsNullOrEmpty(searchString))
                    ReloadItems(_allItems);
                else
                {
                    // Case-insensitive substring match on Title; for example "ap" matches "Apfel".
                    var filteredItems = _allItems.Where(vm => vm.Title.IndexOf(searchString, StringComparison.OrdinalIgnoreCase) >= 0);
                    ReloadItems(filteredItems);
                }
                ReloadGroups();
                UpdateMultiselect();
            });

        public OccupyingCommand InfoCommand => new OccupyingCommand(() => _config.OnInfoClicked?.Invoke());
        #endregion


        #region event handlers

        /// <summary>
        /// not called during init
        /// </summary>
        void OnItemSelected(SelectionVm vm)
        {
            if (_isCollectionUpdate || _isInit) return;
            _isItemUpdate = true;
            KeyboardService.Hide();
            // In single mode, selecting an item ends the interaction right away. It either submits
            // just that item or opens its detail page. A deselection falls through to the normal
            // refresh below.
            if (_config.SelectionMode == OptionsListConfig.SelectionModes.Single && vm.IsSelected)
            {
                if (_config.OpenDetails == null)
                    OnSubmit(new List<SelectionVm> { vm });
                else
                    OpenDetailPage(vm, true);
                _isItemUpdate = false;
                return;
            }
            UpdateMultiselect();
            Notify(nameof(FooterText), nameof(IsSubmitEnabled));

            // With a detail page configured, each newly selected item opens it with
            // unselectOnCancel set, so cancelling removes the selection again.
            if (_config.OpenDetails != null && vm.IsSelected)
                OpenDetailPage(vm, true);
            _isItemUpdate = false;
        }


        /// <summary>
        /// The save callback stores the returned data on the item, then submits that item alone in
        /// single mode, or all selected items otherwise.
        /// </summary>
        void OpenDetailPage(SelectionVm vm, bool unselectOnCancel)
            => OpenDetailPage(vm,
                              dto =>
                              {
                                  vm.Dto = dto;
                                  if (_config.SelectionMode == OptionsListConfig.SelectionModes.Single)
                                      OnSubmit(new List<SelectionVm> {vm});
                                  else
                                      OnSubmit(_allItems.Where(x => x.IsSelected).ToList());
                              },
                              unselectOnCancel);

        void OpenDetailPage(SelectionVm vm, Action<OptionsListDto> onSave, bool unselectOnCancel)
        {
            var detailConfig = new OptionsListConfig.OpenDetailsConfig
            {
                Dto = vm.Dto,
                OnSave = onSave
            };
            // The edit button passes false, so cancelling an edit keeps the item's current
            // selection.
            if (unselectOnCancel)
                detailConfig.OnCancel = () => vm.IsSelected = false;
            _config.OpenDetails(detailConfig);
        }


        /// <summary>
        /// not called during init
        /// </summary>
        void OnCollectionSelected(CollectionItemVm vm)
        {
            if (_isItemUpdate || _isInit || _isCollectionUpdate) return;
            KeyboardService.Hide();
            _isCollectionUpdate = true;
            // _isCollectionUpdate is already set here, so OnItemSelected returns early for these
            // selection changes.
            vm.Collection.ForEach(x => x.IsSelected = true);
            if (_config.OpenDetails != null)
                OnSubmitCollection.Invoke(_allItems.Where(x => x.IsSelected).ToList(), vm.CollectionItem );
            UpdateMultiselect();
            Notify(nameof(FooterText), nameof(IsSubmitEnabled));
            _isCollectionUpdate = false;

        }

        #endregion


        /// <summary>
        /// Abstract base with a protected constructor and no members of its own.
        /// </summary>
        public abstract class ListItemVm : ViewModelBase
        {
            protected ListItemVm(){}
        }
    }
}
