/*
 * Shows a horizontal strip of text buttons, one per string in ItemsSource, and keeps one of them
 * highlighted to match SelectedItem. Changes to the source, item width, side padding or default
 * scroll side discard and rebuild every button, and so does any change event raised by an
 * observable source collection. Selection and colour changes only update the existing buttons.
 * After a rebuild or a selection change, the scroll view moves to the selected button, or to the
 * right end when nothing is selected and DefaultScrolled is Right. A selection made by tapping a
 * button does not scroll.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using AppToolsV3.Views.Controls.Buttons;
using Forms9Patch;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace AppToolsV3.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SwipeControl : ContentView
    {
        /// <summary>
        /// When the assigned sequence also implements INotifyCollectionChanged, the control
        /// subscribes to it and rebuilds on every change.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource),
            typeof(IEnumerable<string>), typeof(SwipeControl), null, BindingMode.OneWay);

        /// <summary>
        /// Two-way, so a tapped title is written back to the bound source.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem),
            typeof(string), typeof(SwipeControl), null, BindingMode.TwoWay);
        
        public static readonly BindableProperty ItemWidthProperty = BindableProperty.Create(nameof(ItemWidth),
            typeof(double), typeof(SwipeControl), 110.0, BindingMode.OneWay);
        
        /// <summary>
        /// Added to the outer margins of the first and last buttons only.
        /// </summary>
        public static readonly BindableProperty SidePaddingProperty = BindableProperty.Create(nameof(SidePadding),
            typeof(double), typeof(SwipeControl), null, BindingMode.OneWay);

        /// <summary>
        /// Consulted only while SelectedItem is null.
        /// </summary>
        public static readonly BindableProperty DefaultScrolledProperty = BindableProperty.Create(nameof(DefaultScrolled),
            typeof(ScrollOrientations), typeof(SwipeControl), ScrollOrientations.Left, BindingMode.OneWay);

        public static readonly BindableProperty UseBlackColorForSelectedProperty = BindableProperty.Create(
            nameof(UseBlackColorForSelected), typeof(bool), typeof(SwipeControl), false, BindingMode.OneWay);

        /// <summary>
        /// Remembers the subscribed collection so the handler can be detached when ItemsSource is
        /// replaced.
        /// </summary>
        private INotifyCollectionChanged _notify;
        /// <summary>
        /// True only while OnItemClicked assigns SelectedItem, so the resulting property change
        /// updates the highlight without scrolling.
        /// </summary>
        private bool _blockAutoScroll;

        public IEnumerable<string> ItemsSource
        {
            get => (IEnumerable<string>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string SelectedItem
        {
            get => (string)GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public double ItemWidth
        {
            get => (double)GetValue(ItemWidthProperty);
            set => SetValue(ItemWidthProperty, value);
        }

        public double SidePadding
        { 
            get => (double)GetValue(SidePaddingProperty); 
            set => SetValue(SidePaddingProperty, value); 
        }
        
        public ScrollOrientations DefaultScrolled
        {
            get => (ScrollOrientations) GetValue(DefaultScrolledProperty);
            set => SetValue(DefaultScrolledProperty, value);
        }

        public bool UseBlackColorForSelected
        {
            get => (bool) GetValue(UseBlackColorForSelectedProperty);
            set => SetValue(UseBlackColorForSelectedProperty, value);
        }
        
        public SwipeControl()
        {
            InitializeComponent();
            
            // Width before any layout request: one item at the default ItemWidth.
            WidthRequest = ItemWidth;
        }

        /// <summary>
        /// Each button's command captures its own title, and its initial highlight uses the same
        /// case-insensitive comparison as later selection changes.
        /// </summary>
        private void ReloadItems()
        {
            StackLayoutItems.Children.Clear();
            if (ItemsSource is null)
            {
                return;
            }

            foreach (string title in ItemsSource)
            {
                SelectableButton view = new SelectableButton()
                {
                    Text = title,
                    Command = new Command(() => OnItemClicked(title)),
                    WidthRequest = ItemWidth,
                    UseBlackTextColor = UseBlackColorForSelected,
                    IsSelected = string.Equals(title, SelectedItem, StringComparison.CurrentCultureIgnoreCase)
                };
                StackLayoutItems.Children.Add(view);
            }

            if (StackLayoutItems.Children.Count > 0)
            {
                // With SidePadding 16 and zero margins, the first button gets left 16 and the last
                // gets right 16; a single button receives both.
                View first = StackLayoutItems.Children.First();
                first.Margin = new Thickness(first.Margin.Left + SidePadding, first.Margin.Top, first.Margin.Right, 
                    first.Margin.Bottom);
                View last = StackLayoutItems.Children.Last();
                last.Margin = new Thickness(last.Margin.Left, last.Margin.Top, last.Margin.Right + SidePadding, 
                    last.Margin.Bottom);

                UpdateScrollPosition();
            }
        }

        /// <summary>
        /// Every scroll waits 50 ms and then runs on the synchronization context captured at this
        /// call.
        /// </summary>
        private void UpdateScrollPosition()
        {
            if (SelectedItem is null)
            {
                if (DefaultScrolled == ScrollOrientations.Right)
                {
                    Task.Delay(50).ContinueWith(_ => ScrollView.ScrollToRightAsync(false),
                        TaskScheduler.FromCurrentSynchronizationContext());
                }

                return;
            }

            // The null check above comes first, so the Right default scroll still happens while
            // auto-scroll is blocked.
            if (_blockAutoScroll)
                return;
            
            // This lookup uses an exact, case-sensitive match, so a SelectedItem that differs only
            // in case is highlighted but not scrolled to.
            View item = StackLayoutItems.Children.FirstOrDefault(x => ((SelectableButton) x).Text == SelectedItem);
            if (item is null)
                return;
            // The first button scrolls to the origin rather than MakeVisible, so its left side
            // padding comes into view too.
            if (item == StackLayoutItems.Children[0])
            {
                Task.Delay(50).ContinueWith(_ => ScrollView.ScrollToAsync(0, 0, false),
                    TaskScheduler.FromCurrentSynchronizationContext());
            }
            else
            {
                Task.Delay(50).ContinueWith(_ => ScrollView.ScrollToAsync(item, ScrollToPosition.MakeVisible, false),
                    TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ItemsSource):
                    // Detach from the previous collection before attaching, so a replaced source
                    // no longer triggers rebuilds.
                    if (_notify != null)
                    {
                        _notify.CollectionChanged -= Notify_CollectionChanged;
                        _notify = null;
                    }

                    if (ItemsSource is INotifyCollectionChanged notify)
                    {
                        _notify = notify;
                        _notify.CollectionChanged += Notify_CollectionChanged;
                    }
                    ReloadItems();
                    break;

                // These properties change how buttons are built, so the strip is rebuilt.
                case nameof(SidePadding):
                case nameof(ItemWidth):
                case nameof(DefaultScrolled):
                    ReloadItems();
                    break;

                case nameof(SelectedItem):
                    // Only the first highlighted button is cleared, and only the first
                    // case-insensitive match is highlighted, so with duplicate titles just the
                    // earliest one is selected.
                    SelectableButton button = (SelectableButton) StackLayoutItems.Children
                        .FirstOrDefault(x => ((SelectableButton) x).IsSelected);
                    if (button != null)
                        button.IsSelected = false;
                    button = (SelectableButton) StackLayoutItems.Children.FirstOrDefault(x =>
                        string.Equals(((SelectableButton) x).Text, SelectedItem,
                            StringComparison.CurrentCultureIgnoreCase));
                    if (button != null)
                        button.IsSelected = true;
                    UpdateScrollPosition();
                    break;

                case nameof(IsEnabled):
                    // Applies only to buttons that exist now; ReloadItems does not set IsEnabled
                    // on the buttons it creates.
                    StackLayoutItems.Children.OfType<SelectableButton>().ForEach(x => { x.IsEnabled = IsEnabled; });
                    break;

                case nameof(UseBlackColorForSelected):
                    // The cast holds because ReloadItems adds only SelectableButton children.
                    foreach (View child in StackLayoutItems.Children)
                    {
                        ((SelectableButton) child).UseBlackTextColor = UseBlackColorForSelected;
                    }
                    break;
            }
        }

        /// <summary>
        /// Every kind of change, including Reset, rebuilds all buttons.
        /// </summary>
        private void Notify_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ReloadItems();
        }

        private void OnItemClicked(string title)
        {
            // The property change is raised inside the setter, so the flag is still set when
            // UpdateScrollPosition runs; tapping the already-selected title raises no change.
            _blockAutoScroll = true;
            SelectedItem = title;
            _blockAutoScroll = false;
        }

        /// <summary>
        /// Chooses the end of the strip shown when no item is selected.
        /// </summary>
        public enum ScrollOrientations
        {
            Left,
            Right
        }
    }
}
