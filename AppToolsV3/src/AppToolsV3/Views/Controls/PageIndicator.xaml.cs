/*
 * Draws a row of round dots for a paged view, with the dot at ActiveIndex drawn at ActiveSize and
 * a different colour from the rest. Setting Count clears the layout's children and builds that
 * many dots, each a Grid holding one Frame, so any other children are dropped on every rebuild. A
 * change to either size property also rebuilds all dots at the current Count. A change to
 * ActiveIndex only restyles the old and new dots in place.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace AppToolsV3.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageIndicator : StackLayout
    {
        /// <summary>
        /// The change handler rebuilds every dot from scratch for the new count.
        /// </summary>
        public static readonly BindableProperty CountProperty = BindableProperty.Create(
            nameof(Count),
            typeof(int),
            typeof(PageIndicator),
            defaultValue: null,
            propertyChanged: (bindable, _, newValue) => ((PageIndicator)bindable).SetBubbles((int)newValue));

        /// <summary>
        /// Both old and new values are passed so only the two affected dots are restyled; an index
        /// outside 0..Count-1 is ignored by ActivateBubble.
        /// </summary>
        public static readonly BindableProperty ActiveIndexProperty = BindableProperty.Create(
            nameof(ActiveIndex),
            typeof(int),
            typeof(PageIndicator),
            defaultValue: null,
            propertyChanged: (bindable, oldValue, newValue) => ((PageIndicator)bindable).ActivateBubble((int)oldValue, (int)newValue));

        /// <summary>
        /// A size change rebuilds all dots at the current Count, which re-applies both sizes and
        /// re-highlights ActiveIndex.
        /// </summary>
        public static readonly BindableProperty ActiveSizeProperty = BindableProperty.Create(
            nameof(ActiveSize),
            typeof(int),
            typeof(PageIndicator),
            defaultValue: 8,
            propertyChanged: (bindable, _, __) =>
            {
                PageIndicator indicator = (PageIndicator)bindable;
                indicator.SetBubbles(indicator.Count);
            });

        public static readonly BindableProperty InactiveSizeProperty = BindableProperty.Create(
            nameof(InactiveSize),
            typeof(int),
            typeof(PageIndicator),
            defaultValue: 4,
            propertyChanged: (bindable, _, __) =>
            {
                PageIndicator indicator = (PageIndicator)bindable;
                indicator.SetBubbles(indicator.Count);
            });

        public int Count
        {
            get => (int)GetValue(CountProperty);
            set => SetValue(CountProperty, value);
        }

        public int ActiveIndex
        {
            get => (int)GetValue(ActiveIndexProperty);
            set => SetValue(ActiveIndexProperty, value);
        }

        public int ActiveSize
        {
            get => (int)GetValue(ActiveSizeProperty);
            set => SetValue(ActiveSizeProperty, value);
        }

        public int InactiveSize
        {
            get => (int)GetValue(InactiveSizeProperty);
            set => SetValue(InactiveSizeProperty, value);
        }



        public PageIndicator()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every dot is built inactive first, and then one is promoted by ActivateBubble; a count
        /// of zero or below leaves the layout empty.
        /// </summary>
        private void SetBubbles(int count)
        {
            Children.Clear();

            for (var i = 0; i < count; i++)
            {
                var bubble = new Grid() { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center };
                // SetActive and SetInactive read Children[0] as this Frame, so it must stay the
                // Grid's first child.
                bubble.Children.Add(new Frame { BorderColor = Color.Transparent, HasShadow = false });

                SetInactive(bubble);

                Children.Add(bubble);
            }

            // A rebuild highlights the dot at ActiveIndex.
            if (count > 0)
                ActivateBubble(ActiveIndex);
        }

        /// <summary>
        /// This single-index form is used after a rebuild, where there is no previous dot to clear.
        /// </summary>
        private void ActivateBubble(int newIndex) { ActivateBubble(newIndex, newIndex); }
        private void ActivateBubble(int oldIndex, int newIndex)
        {
            // For example, with Count 3 and ActiveIndex going from 0 to 2, child 0 is made
            // inactive and child 2 active; an out-of-range old index is skipped rather than
            // throwing.
            if (oldIndex != newIndex && oldIndex >= 0 && oldIndex < Children.Count)
            {
                SetInactive((Grid)Children[oldIndex]);
            }
            if (newIndex >= 0 && newIndex < Children.Count)
                SetActive((Grid)Children[newIndex]);
        }

        private void SetActive(Grid bubble)
        {
            // The Grid's one cell is fixed to the dot size, so the centred bubble takes exactly
            // that space in the row.
            bubble.RowDefinitions = new RowDefinitionCollection { new RowDefinition { Height = ActiveSize } };
            bubble.ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = ActiveSize } };
            var frame = bubble.Children[0] as Frame;
            frame.BackgroundColor = StaticValues.MRBlack;
            frame.WidthRequest = ActiveSize;
            frame.HeightRequest = ActiveSize;
            // Half the side gives a circle; the float cast keeps odd sizes exact, so ActiveSize 5
            // gives radius 2.5, not 2.
            frame.CornerRadius = (float)ActiveSize / 2;
        }

        private void SetInactive(Grid bubble)
        {
            // This mirrors SetActive with InactiveSize; at the default 4 the dot is a 4 by 4
            // circle of radius 2.
            bubble.RowDefinitions = new RowDefinitionCollection { new RowDefinition { Height = InactiveSize } };
            bubble.ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = InactiveSize } };
            var frame = bubble.Children[0] as Frame;
            frame.BackgroundColor = StaticValues.MRBlackLight;
            frame.WidthRequest = InactiveSize;
            frame.HeightRequest = InactiveSize;
            frame.CornerRadius = (float)InactiveSize / 2;
        }
    }
}
