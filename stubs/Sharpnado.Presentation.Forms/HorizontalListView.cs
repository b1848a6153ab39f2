// Stand-in for Sharpnado.Presentation.Forms.RenderedViews.HorizontalListView (package Sharpnado.Presentation.Forms):
// a list that lays its items out in a row (Linear) or in ColumnCount columns (Grid), each item built from
// ItemTemplate (a DataTemplateSelector may choose it), and reorders items by drag and drop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;

namespace Sharpnado.Presentation.Forms.RenderedViews
{
    public enum HorizontalListViewLayout
    {
        Linear,
        Grid
    }

    /// <summary>
    /// This stub is a ScrollView that builds a view for every item at once into one Grid, and
    /// rebuilds all of them on any collection change or layout property change. The package's list
    /// instead shows items through native platform list views that create item views as they scroll
    /// into sight.
    /// </summary>
    public class HorizontalListView : ScrollView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(HorizontalListView), null,
                propertyChanged: (b, o, n) => ((HorizontalListView)b).OnItemsSourceChanged(o as IEnumerable, n as IEnumerable));

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(HorizontalListView), null,
                propertyChanged: (b, o, n) => ((HorizontalListView)b).BuildItems());

        public static readonly BindableProperty ListLayoutProperty =
            BindableProperty.Create(nameof(ListLayout), typeof(HorizontalListViewLayout), typeof(HorizontalListView), HorizontalListViewLayout.Linear,
                propertyChanged: (b, o, n) => ((HorizontalListView)b).BuildItems());

        public static readonly BindableProperty ColumnCountProperty =
            BindableProperty.Create(nameof(ColumnCount), typeof(int), typeof(HorizontalListView), 1,
                propertyChanged: (b, o, n) => ((HorizontalListView)b).BuildItems());

        public static readonly BindableProperty ItemHeightProperty =
            BindableProperty.Create(nameof(ItemHeight), typeof(double), typeof(HorizontalListView), -1d,
                propertyChanged: (b, o, n) => ((HorizontalListView)b).BuildItems());

        public static readonly BindableProperty EnableDragAndDropProperty =
            BindableProperty.Create(nameof(EnableDragAndDrop), typeof(bool), typeof(HorizontalListView), false);

        public static readonly BindableProperty DragAndDropEndedCommandProperty =
            BindableProperty.Create(nameof(DragAndDropEndedCommand), typeof(ICommand), typeof(HorizontalListView));

        public static readonly BindableProperty CurrentIndexProperty =
            BindableProperty.Create(nameof(CurrentIndex), typeof(int), typeof(HorizontalListView), -1, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((HorizontalListView)b).ScrollToCurrentIndex());

        private readonly Grid _grid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
        private readonly List<DraggableViewCell> _cells = new List<DraggableViewCell>();

        public HorizontalListView()
        {
            Content = _grid;
            Orientation = ScrollOrientation.Horizontal;
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public HorizontalListViewLayout ListLayout
        {
            get => (HorizontalListViewLayout)GetValue(ListLayoutProperty);
            set => SetValue(ListLayoutProperty, value);
        }

        public int ColumnCount
        {
            get => (int)GetValue(ColumnCountProperty);
            set => SetValue(ColumnCountProperty, value);
        }

        public double ItemHeight
        {
            get => (double)GetValue(ItemHeightProperty);
            set => SetValue(ItemHeightProperty, value);
        }

        public bool EnableDragAndDrop
        {
            get => (bool)GetValue(EnableDragAndDropProperty);
            set => SetValue(EnableDragAndDropProperty, value);
        }

        /// <summary>Runs with the moved item as parameter after an item was dropped at a new place.</summary>
        public ICommand DragAndDropEndedCommand
        {
            get => (ICommand)GetValue(DragAndDropEndedCommandProperty);
            set => SetValue(DragAndDropEndedCommandProperty, value);
        }

        /// <summary>Index of the item shown first; setting it scrolls to that item.</summary>
        public int CurrentIndex
        {
            get => (int)GetValue(CurrentIndexProperty);
            set => SetValue(CurrentIndexProperty, value);
        }

        /// <summary>
        /// What a user's drag and drop does: the item at <paramref name="from"/> is dropped at <paramref name="to"/>.
        /// The item moves in ItemsSource (which must be an IList) and DragAndDropEndedCommand runs.
        /// Nothing moves unless drag and drop is on and both the dragged item and the item at the drop place
        /// sit in draggable cells. Returns whether the item moved.
        /// </summary>
        public bool DragAndDrop(int from, int to)
        {
            if (!EnableDragAndDrop || !(ItemsSource is IList list))
                return false;
            if (from < 0 || to < 0 || from >= _cells.Count || to >= _cells.Count || from == to)
                return false;
            if (!_cells[from].IsDraggable || !_cells[to].IsDraggable)
                return false;

            var item = list[from];
            var moveMethod = list.GetType().GetMethod("Move", new[] { typeof(int), typeof(int) });
            if (moveMethod != null)
                moveMethod.Invoke(list, new object[] { from, to });
            else
            {
                list.RemoveAt(from);
                list.Insert(to, item);
            }

            var command = DragAndDropEndedCommand;
            if (command != null && command.CanExecute(item))
                command.Execute(item);
            return true;
        }

        private void OnItemsSourceChanged(IEnumerable oldSource, IEnumerable newSource)
        {
            if (oldSource is INotifyCollectionChanged oldObservable)
                oldObservable.CollectionChanged -= OnCollectionChanged;
            if (newSource is INotifyCollectionChanged newObservable)
                newObservable.CollectionChanged += OnCollectionChanged;
            BuildItems();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Dispatcher.IsInvokeRequired)
                Device.BeginInvokeOnMainThread(BuildItems);
            else
                BuildItems();
        }

        private void BuildItems()
        {
            var isGrid = ListLayout == HorizontalListViewLayout.Grid;
            Orientation = isGrid ? ScrollOrientation.Vertical : ScrollOrientation.Horizontal;

            _grid.Children.Clear();
            _grid.RowDefinitions.Clear();
            _grid.ColumnDefinitions.Clear();
            _cells.Clear();

            if (ItemsSource == null || ItemTemplate == null)
                return;

            var columns = isGrid ? Math.Max(1, ColumnCount) : int.MaxValue;
            var rowHeight = ItemHeight > 0 ? new GridLength(ItemHeight) : GridLength.Auto;
            var index = 0;
            foreach (var item in ItemsSource)
            {
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                var content = template.CreateContent();
                var cell = content as DraggableViewCell
                    ?? new DraggableViewCell { View = content as View ?? (content as ViewCell)?.View };
                cell.BindingContext = item;
                _cells.Add(cell);

                var view = cell.View ?? new BoxView();
                // The view leaves the cell for the list's own layout, so it takes the item directly.
                view.BindingContext = item;
                int row = isGrid ? index / columns : 0;
                int column = isGrid ? index % columns : index;
                while (_grid.RowDefinitions.Count <= row)
                    _grid.RowDefinitions.Add(new RowDefinition { Height = rowHeight });
                while (_grid.ColumnDefinitions.Count <= column)
                    _grid.ColumnDefinitions.Add(new ColumnDefinition { Width = isGrid ? GridLength.Star : GridLength.Auto });
                _grid.Children.Add(view, column, row);
                index++;
            }
            ScrollToCurrentIndex();
        }

        private void ScrollToCurrentIndex()
        {
            var index = CurrentIndex;
            if (index < 0 || index >= _grid.Children.Count || Width <= 0)
                return;
            ScrollToAsync(_grid.Children[index], ScrollToPosition.MakeVisible, false);
        }
    }
}
