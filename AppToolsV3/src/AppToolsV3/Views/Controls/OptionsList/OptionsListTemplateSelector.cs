/*
 * Chooses a list-row template by view-model type and defines the two row view-models it chooses
 * between. OptionsListTemplateSelector returns OptionsListItemTemplate for SelectionVm items,
 * OptionsListCollectionItemTemplate for CollectionItemVm items, and null for anything that is not
 * a ListItemVm. Both view-models report selection changes through their OnSelected callbacks,
 * which are raised from the change action given to SetProperty. SelectionVm also hides its edit
 * button when it is deselected, and it exposes warning and edit commands that call back with the
 * item itself.
 */
using System;
using Xamarin.Forms;
using Forms9Patch;
using P42.Utils;
using Xamarin.Essentials;
using System.Collections.Generic;
using AppToolsV3.Commanding;
using AppToolsV3.Views.Controls.OptionsList;

namespace AppToolsV3.Views.Controls.OptionsList
{
    public class OptionsListTemplateSelector : DataTemplateSelector
    {
        public DataTemplate OptionsListItemTemplate { get; set; }
        public DataTemplate OptionsListCollectionItemTemplate { get; set; }
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Items outside the ListItemVm hierarchy get no template, while ListItemVm subtypes
            // other than the two handled below fall through to the exception.
            if (!(item is OptionsListControlVm.ListItemVm))
                return null;
            
            if (item is SelectionVm)
                return OptionsListItemTemplate;
            

            if (item is CollectionItemVm)
                return OptionsListCollectionItemTemplate;

            throw new NotImplementedException($"Typ '{item.GetType()}' ist nicht definiert.");
        }
    }

    public class CollectionItemVm : OptionsListControlVm.ListItemVm
    {
        public OptionsListConfig.CollectionItem CollectionItem { get; }
        bool _isSelected = false;
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value, () =>
            {
                OnSelected?.Invoke(this);
            });
        }
        public bool IsFavorite { get; set; }
        public string Title { get; }
        public bool IsAllowUncheck {get;set;}
        public Action<CollectionItemVm> OnSelected { get; set; }
        public List<SelectionVm> Collection { get; }
        /// <summary>
        /// Title and IsFavorite are copied from dto once here, whereas SelectionVm reads its values
        /// from Dto on every access.
        /// </summary>
        public CollectionItemVm(OptionsListConfig.CollectionItem dto, List<SelectionVm> collection)
        {
            CollectionItem = dto;
            Title = dto.Name;
            IsFavorite = dto.IsFavorite;
            Collection = collection;
        }
    }

    public class SelectionVm : OptionsListControlVm.ListItemVm
    {
        bool _isSelected = false;
        public Action<SelectionVm> OnSelected { get; set; }
        public Action<SelectionVm> OnEdit { get; set; }
        public Func<SelectionVm, System.Threading.Tasks.Task> OnWarningClicked { get; set; }
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value, () =>
            {
                OnSelected?.Invoke(this);
                // Deselecting also clears HasEditButton, after OnSelected has already run with the
                // item.
                if (!IsSelected)
                    HasEditButton = false;
            });
        }
        public OptionsListDto Dto { get; set; }
        /// <summary>
        /// These read through Dto on every access, so Dto must be non-null before any of them is
        /// read.
        /// </summary>
        public bool IsFavorite => Dto.IsFavorite;
        public string Title => Dto.Bezeichnung;
        public string Subtitle => Dto.Subtitle;
        public bool IsAllowUncheck { get; set; }
        public bool IsShowWarning => Dto.IsShowWarning;
        bool _hasEditButton;
        public bool HasEditButton { get => _hasEditButton; set => SetProperty(ref _hasEditButton, value); }
        public SelectionVm(OptionsListDto dto)
        {
            Dto = dto;
        }

        /// <summary>
        /// Each property read builds a new command. WarningClickedCommand tolerates a null
        /// OnWarningClicked, but executing EditCommand with OnEdit unset throws a
        /// NullReferenceException.
        /// </summary>
        public OccupyingCommand WarningClickedCommand => new OccupyingCommand(() => OnWarningClicked?.Invoke(this));
        public OccupyingCommand EditCommand => new OccupyingCommand(()=>OnEdit.Invoke(this));

    }
}
