using System.Collections.ObjectModel;
using System.Windows.Input;

namespace AppToolsV3.Views.Controls.Tabellen
{
    /// <summary>
    /// Binding context of a SelectionTable: the value column's title, the rows and the edit
    /// command of the card.
    /// </summary>
    public class SelectionTableVm : ViewModelBase
    {
        string _titleValue;
        public string TitleValue { get => _titleValue; set => SetProperty(ref _titleValue, value); }

        public ObservableCollection<SelectionTable_SelectionVm> Items { get; } = new ObservableCollection<SelectionTable_SelectionVm>();

        ICommand _editCommand;
        public ICommand EditCommand { get => _editCommand; set => SetProperty(ref _editCommand, value); }
    }

    /// <summary>
    /// One row of a SelectionTable; a null ValueString leaves the value column empty.
    /// </summary>
    public class SelectionTable_SelectionVm : ViewModelBase
    {
        string _name;
        public string Name { get => _name; set => SetProperty(ref _name, value); }

        string _valueString;
        public string ValueString { get => _valueString; set => SetProperty(ref _valueString, value); }

        ICommand _clickedCommand;
        public ICommand ClickedCommand { get => _clickedCommand; set => SetProperty(ref _clickedCommand, value); }
    }
}
