/*
 * Draws a page indicator as a horizontal row of dots. BuildDots rebuilds the row from scratch
 * whenever Count, Position or either template changes. The stack layout is the view's only
 * content, and the four bindable properties share no other state.
 */
using Xamarin.Forms;

namespace BrameLor.Views.Controls.Intro
{
    /// <summary>
    /// A row of Count dots: the one at Position from ActiveTemplate, the others from InactiveTemplate.
    /// </summary>
    public class IndicatorView : ContentView
    {
        /// <summary>
        /// A Count of zero or less leaves the row empty, so with the default 0 nothing shows until
        /// Count is set.
        /// </summary>
        public static readonly BindableProperty CountProperty = BindableProperty.Create(nameof(Count), typeof(int), typeof(IndicatorView), 0,
            propertyChanged: (bindable, oldValue, newValue) => ((IndicatorView)bindable).BuildDots());

        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(int), typeof(IndicatorView), 0,
            propertyChanged: (bindable, oldValue, newValue) => ((IndicatorView)bindable).BuildDots());

        public static readonly BindableProperty ActiveTemplateProperty = BindableProperty.Create(nameof(ActiveTemplate), typeof(DataTemplate), typeof(IndicatorView),
            propertyChanged: (bindable, oldValue, newValue) => ((IndicatorView)bindable).BuildDots());

        public static readonly BindableProperty InactiveTemplateProperty = BindableProperty.Create(nameof(InactiveTemplate), typeof(DataTemplate), typeof(IndicatorView),
            propertyChanged: (bindable, oldValue, newValue) => ((IndicatorView)bindable).BuildDots());

        private readonly StackLayout _dots = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0, HorizontalOptions = LayoutOptions.Center };

        public IndicatorView()
        {
            Content = _dots;
        }

        public int Count
        {
            get => (int)GetValue(CountProperty);
            set => SetValue(CountProperty, value);
        }

        public int Position
        {
            get => (int)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        public DataTemplate ActiveTemplate
        {
            get => (DataTemplate)GetValue(ActiveTemplateProperty);
            set => SetValue(ActiveTemplateProperty, value);
        }

        public DataTemplate InactiveTemplate
        {
            get => (DataTemplate)GetValue(InactiveTemplateProperty);
            set => SetValue(InactiveTemplateProperty, value);
        }

        /// <summary>
        /// Clears the row, then creates a fresh view from the matching template for each index. For
        /// example, Count 3 and Position 1 give inactive, active, inactive. A Position outside 0 to
        /// Count-1 marks no dot active. A null template leaves its dots out, and template content
        /// that is not a View is skipped. Setting the four properties one after another rebuilds
        /// the row each time.
        /// </summary>
        private void BuildDots()
        {
            _dots.Children.Clear();
            for (var i = 0; i < Count; i++)
            {
                var template = i == Position ? ActiveTemplate : InactiveTemplate;
                if (template?.CreateContent() is View dot)
                    _dots.Children.Add(dot);
            }
        }
    }
}
