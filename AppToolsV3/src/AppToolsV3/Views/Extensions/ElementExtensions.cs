using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using AppToolsV3.Views.Interfaces;
using Xamarin.Forms;

namespace AppToolsV3.Views.Extensions
{
    public static class ElementExtensions
    {
        /// <summary>
        /// The first page above the element, or null while it is not placed on a page.
        /// </summary>
        public static Page GetParentPage(this Element element)
        {
            return element.GetParentOfType<Page>();
        }

        public static T GetParentOfType<T>(this Element element) where T : class
        {
            for (var parent = element?.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is T match)
                    return match;
            }
            return null;
        }

        /// <summary>
        /// Calls the action with the nearest parent of type T, at once or as soon as the element
        /// (or one of its parents) is placed below such a parent.
        /// </summary>
        public static void ExecuteOnParentElementOfTypeWhenAvailable<T>(this Element element, Action<T> action) where T : class
        {
            var parent = element.GetParentOfType<T>();
            if (parent != null)
            {
                action(parent);
                return;
            }

            var top = element;
            while (top.Parent != null)
                top = top.Parent;

            void OnParentChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (e.PropertyName != nameof(Element.Parent))
                    return;
                top.PropertyChanged -= OnParentChanged;
                element.ExecuteOnParentElementOfTypeWhenAvailable(action);
            }
            top.PropertyChanged += OnParentChanged;
        }

        /// <summary>
        /// Position of the element's layout bounds on its page; the element's own translation is
        /// left out, those of its parents count.
        /// </summary>
        public static Point GetScreenCoordinates(this VisualElement element)
        {
            return element.GetScreenCoordinatesRelativeTo(null);
        }

        /// <summary>
        /// Position of the element's layout bounds inside the given parent (Point.Zero before the
        /// first layout).
        /// </summary>
        public static Point GetScreenCoordinatesRelativeTo(this VisualElement element, VisualElement relativeTo)
        {
            double x = element.X, y = element.Y;
            for (var parent = element.Parent as VisualElement; parent != null && parent != relativeTo && !(parent is Page); parent = parent.Parent as VisualElement)
            {
                x += parent.X + parent.TranslationX;
                y += parent.Y + parent.TranslationY;
                if (parent is ScrollView scrollView)
                {
                    x -= scrollView.ScrollX;
                    y -= scrollView.ScrollY;
                }
            }
            return new Point(x, y);
        }

        /// <summary>
        /// Fades the element in (made visible first) or out (hidden at the end).
        /// </summary>
        public static async Task AnimateIsVisible(this VisualElement element, bool isVisible, uint length = 250)
        {
            if (isVisible)
            {
                if (!element.IsVisible)
                {
                    element.Opacity = 0;
                    element.IsVisible = true;
                }
                await element.FadeTo(1, length);
            }
            else
            {
                if (!element.IsVisible)
                    return;
                await element.FadeTo(0, length);
                element.IsVisible = false;
            }
        }

        /// <summary>
        /// Runs the callback with the progress from 0 to 1 over the given length; completes when
        /// the animation ends.
        /// </summary>
        public static Task Animate(this VisualElement element, Action<double> callback, uint length)
        {
            var tcs = new TaskCompletionSource<bool>();
            new Animation(callback, 0, 1).Commit(element, nameof(ElementExtensions) + "." + nameof(Animate), length: length,
                finished: (value, cancelled) => tcs.TrySetResult(!cancelled));
            return tcs.Task;
        }

        /// <summary>
        /// Runs the action on every change of the property for as long as it returns true.
        /// </summary>
        public static void DoWhenPropertyChanged(this BindableObject bindable, BindableProperty property, Func<bool> action)
        {
            void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (e.PropertyName != property.PropertyName)
                    return;
                if (!action())
                    bindable.PropertyChanged -= OnPropertyChanged;
            }
            bindable.PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Completes on the next change of the property.
        /// </summary>
        public static Task WaitForPropertyChanged(this BindableObject bindable, BindableProperty property)
        {
            var tcs = new TaskCompletionSource<bool>();
            void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (e.PropertyName != property.PropertyName)
                    return;
                bindable.PropertyChanged -= OnPropertyChanged;
                tcs.TrySetResult(true);
            }
            bindable.PropertyChanged += OnPropertyChanged;
            return tcs.Task;
        }

        /// <summary>
        /// Runs the action once, after the first layout has given the element a size.
        /// </summary>
        public static void DoOnFirstLayout(this VisualElement element, Action action)
        {
            if (element.Width > 0 && element.Height > 0)
            {
                action();
                return;
            }

            void OnSizeChanged(object sender, EventArgs e)
            {
                if (element.Width <= 0 || element.Height <= 0)
                    return;
                element.SizeChanged -= OnSizeChanged;
                action();
            }
            element.SizeChanged += OnSizeChanged;
        }

        static readonly ConditionalWeakTable<Element, List<IDisposable>> _registeredForDispose = new ConditionalWeakTable<Element, List<IDisposable>>();

        /// <summary>
        /// Disposes the element together with the nearest IDisposableView above it: when that view
        /// is taken out of the visual tree.
        /// </summary>
        public static void RegisterElementForDispose<T>(this T element) where T : Element, IDisposable
        {
            element.ExecuteOnParentElementOfTypeWhenAvailable((IDisposableView view) =>
            {
                var viewElement = (Element)view;
                if (!_registeredForDispose.TryGetValue(viewElement, out var registered))
                {
                    registered = new List<IDisposable>();
                    _registeredForDispose.Add(viewElement, registered);
                    viewElement.PropertyChanged += (sender, e) =>
                    {
                        if (e.PropertyName != nameof(Element.Parent) || viewElement.Parent != null)
                            return;
                        foreach (var disposable in registered.ToArray())
                            disposable.Dispose();
                        registered.Clear();
                    };
                }
                if (!registered.Contains(element))
                    registered.Add(element);
            });
        }
    }
}
