// Stand-in for the phone's screen and touch (the renderers of Xamarin.Forms.Platform.Android): lays the app's pages out
// at 411 x 823, follows page changes (Appearing/Disappearing), shows the visible elements as text and takes one command a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Android.App
{
    /// <summary>
    /// Plays the phone's screen from text commands. Start creates the activity on the MainLoop
    /// thread, and after every piece of loop work Refresh lays the shown page chain out at 411 x
    /// 823 and gives new elements their platform side. When the chain of shown pages changes, it
    /// also sends Disappearing, then Appearing. Walk lists the visible elements in screen order,
    /// and show numbers them so that tap, type, scroll, drag and png can name them; every command
    /// but wait runs through Invoke on the main thread. Device lines and console output collect in
    /// a buffer that Execute returns with each command's output. Alerts wait in a list until
    /// answer, or any command but show, settles them.
    /// </summary>
    public sealed class Screen
    {
        const double NavigationBarHeight = 56;
        static readonly Rectangle ScreenArea = new Rectangle(0, 0, StandinDeviceInfo.Width, StandinDeviceInfo.Height);
        static readonly object s_printLock = new object();

        sealed class Node
        {
            public VisualElement Element;
            public Cell Cell;
            public int Depth;
            public string Text;
        }

        sealed class RealizedItems
        {
            public readonly Dictionary<object, View> Views = new Dictionary<object, View>();
        }

        readonly TextWriter _direct;
        readonly StringBuilder _buffer = new StringBuilder();
        readonly MainLoop _loop = MainLoop.Instance;
        readonly List<object> _alerts = new List<object>();
        readonly ConditionalWeakTable<ItemsView, RealizedItems> _realized = new ConditionalWeakTable<ItemsView, RealizedItems>();
        FormsAppCompatActivity _activity;
        List<Page> _chain = new List<Page>();
        List<Node> _shown;

        Screen(TextWriter direct) => _direct = direct;

        /// <summary>The screen of the app running now.</summary>
        public static Screen Current { get; private set; }

        public bool HasQuit { get; private set; }

        /// <summary>Starts the activity on the phone's main thread, as the launcher does; the returned screen takes commands.</summary>
        public static Screen Start(Type activityType) => Start(activityType, null);

        internal static Screen Start(Type activityType, TextWriter direct)
        {
            var screen = new Screen(direct);
            Launcher.LoadAssemblies(activityType.Assembly);
            var loop = MainLoop.Instance;
            if (direct == null && !(Console.Out is ScreenWriter))
                Console.SetOut(new ScreenWriter(Console.Out));
            loop.Invoke(() =>
            {
                Current?.Close();
                Current = screen;
                loop.Crash = e => Print("[crash] " + e);
                loop.AfterWork = () => Current?.Refresh();
                MessagingCenter.Subscribe<Page, AlertArguments>(screen, Page.AlertSignalName, (page, args) => screen.Alert(args));
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(screen, Page.ActionSheetSignalName, (page, args) => screen.Alert(args));
                var activity = (Activity)Activator.CreateInstance(activityType);
                activity.Create(null);
                activity.Start();
                activity.Resume();
                screen.Refresh();
                return true;
            });
            return screen;
        }

        void Close()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            _activity?.Finish();
            HasQuit = true;
        }

        internal void ApplicationLoaded(FormsAppCompatActivity activity)
        {
            _activity = activity;
            _chain = new List<Page>();
            activity.Application.DescendantAdded += (sender, e) => Enable(e.Element);
        }

        /// <summary>Gives the element and everything in it a native view, as the renderers do when a view enters the screen.</summary>
        static void Enable(Element element)
        {
            if (element is VisualElement view && !view.IsPlatformEnabled)
            {
                CreateRenderer(view);
                view.IsPlatformEnabled = true;
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Enable(child);
        }

        /// <summary>The native side of a view: effects attach to it, a web view answers scripts, a scroll view scrolls.</summary>
        static void CreateRenderer(VisualElement view)
        {
            if (view.EffectControlProvider == null)
                view.EffectControlProvider = StandinEffectControlProvider.Instance;
            switch (view)
            {
                case WebView webView:
                    // No JavaScript engine on the stand-in phone: every call is answered with the result of a script that returns nothing.
                    ((IWebViewController)webView).EvaluateJavaScriptRequested += script => Task.FromResult("null");
                    break;
                case ScrollView scrollView:
                    ((IScrollViewController)scrollView).ScrollToRequested += (sender, e) => ScrollTo(scrollView, e);
                    break;
                case CarouselView carousel:
                    var offset = 0d;
                    carousel.PropertyChanged += (sender, e) =>
                    {
                        if (e.PropertyName != CarouselView.PositionProperty.PropertyName)
                            return;
                        // The carousel scrolls to the new position and reports where it stopped.
                        var position = carousel.Position;
                        var newOffset = position * carousel.Width;
                        // Any position change is reported as one Scrolled with the whole jump,
                        // whereas an animated carousel scroll on Android reports a run of Scrolled
                        // events while it moves.
                        carousel.SendScrolled(new ItemsViewScrolledEventArgs
                        {
                            HorizontalDelta = newOffset - offset, HorizontalOffset = newOffset,
                            FirstVisibleItemIndex = position, CenterItemIndex = position, LastVisibleItemIndex = position
                        });
                        offset = newOffset;
                    };
                    break;
                case Entry _:
                case Editor _:
                case SearchBar _:
                    view.FocusChangeRequested += (sender, e) =>
                    {
                        SetFocus(view, e.Focus);
                        e.Result = true;
                    };
                    break;
            }
        }

        static void ScrollTo(ScrollView scrollView, ScrollToRequestedEventArgs e)
        {
            var controller = (IScrollViewController)scrollView;
            SetScrolled(scrollView, e.Mode == ScrollToMode.Element ? controller.GetScrollPositionForElement((VisualElement)e.Element, e.Position) : new Point(e.ScrollX, e.ScrollY));
            // ShouldAnimate is ignored: the view stands at its target at once and ScrollFinished
            // follows straight away. Android animates the scroll when asked and finishes it later.
            controller.SendScrollFinished();
        }

        /// <summary>The scroll view stands at the point, kept within its content: the platform reports the scroll (ScrollX/ScrollY set, Scrolled raised).</summary>
        static void SetScrolled(ScrollView scrollView, Point point)
        {
            var x = Math.Max(0, Math.Min(point.X, scrollView.ContentSize.Width - scrollView.Width));
            var y = Math.Max(0, Math.Min(point.Y, scrollView.ContentSize.Height - scrollView.Height));
            ((IScrollViewController)scrollView).SetScrolledPosition(scrollView.Orientation == ScrollOrientation.Vertical ? 0 : x, scrollView.Orientation == ScrollOrientation.Horizontal ? 0 : y);
        }

        /// <summary>A line of the phone's output: `[device] ...`, `[alert] ...`.</summary>
        public static void Print(string line)
        {
            var screen = Current;
            lock (s_printLock)
            {
                if (screen?._direct != null)
                {
                    screen._direct.WriteLine(line);
                    screen._direct.Flush();
                }
                else if (screen != null)
                    screen._buffer.AppendLine(line);
                else
                    ScreenWriter.Original.WriteLine(line);
            }
        }

        string TakeBuffer()
        {
            lock (s_printLock)
            {
                var text = _buffer.ToString();
                _buffer.Clear();
                return text;
            }
        }

        /// <summary>Runs one command line and returns what the screen prints for it (with the device lines printed since the last command).</summary>
        public string Execute(string command)
        {
            command = command?.Trim() ?? "";
            if (HasQuit || command.Length == 0)
                return TakeBuffer();
            var space = command.IndexOf(' ');
            var verb = space < 0 ? command : command.Substring(0, space);
            var rest = space < 0 ? "" : command.Substring(space + 1).Trim();
            string output;
            if (verb == "wait")
            {
                if (double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
                {
                    Thread.Sleep(TimeSpan.FromSeconds(seconds));
                    output = "";
                }
                else
                    output = "not understood: " + command + Environment.NewLine;
            }
            else
                output = _loop.Invoke(() =>
                {
                    try
                    {
                        return Run(verb, rest);
                    }
                    catch (InputException e)
                    {
                        return "not understood: " + command + " (" + e.Message + ")" + Environment.NewLine;
                    }
                    catch (Exception e)
                    {
                        // The app failed on the main thread while handling the input: the device log shows the crash.
                        return "[crash] " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e) + Environment.NewLine;
                    }
                });
            return TakeBuffer() + output;
        }

        string Run(string verb, string rest)
        {
            if (verb != "answer" && verb != "show")
                CancelAlerts();
            var args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            switch (verb)
            {
                case "show": return Show();
                case "tap": return Tap(Find(Arg(args, 0)), args.Length >= 3 ? new Point(Number(args[1]), Number(args[2])) : (Point?)null);
                // The whole text is set in one step, so TextChanged fires once before Completed.
                // When typing on Android, each key changes the text and raises TextChanged.
                case "type": return Type(Find(Arg(args, 0)), rest.Substring(args[0].Length).TrimStart());
                case "back": _activity?.OnBackPressed(); return "";
                case "sleep": _activity?.Pause(); return "";
                case "resume": _activity?.Resume(); return "";
                case "png": return Png(Find(Arg(args, 0)), args.Length > 1 ? rest.Substring(args[0].Length).Trim() : throw new InputException("file missing"));
                case "scroll": return Scroll(Find(Arg(args, 0)), Number(Arg(args, 1)));
                case "drag": return Drag(Find(Arg(args, 0)), Find(Arg(args, 1)));
                case "answer": return Answer(rest);
                case "offline": StandinDevice.Offline = rest == "on"; return "";
                case "location": StandinDevice.Location = rest == "off" ? null : new Location(Number(Arg(rest.Split(','), 0)), Number(Arg(rest.Split(','), 1))); return "";
                case "quit": Close(); return "";
                default: return "unknown command: " + verb + Environment.NewLine;
            }
        }

        sealed class InputException : Exception
        {
            public InputException(string message) : base(message) { }
        }

        static double Number(string text)
            => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : throw new InputException("not a number: " + text);

        static string Arg(string[] args, int index) => index < args.Length ? args[index] : throw new InputException("argument missing");

        Node Find(string number)
        {
            var shown = _shown ?? Walk();
            if (!int.TryParse(number.TrimStart('#'), out var n) || n < 1 || n > shown.Count)
                throw new InputException("no element #" + number + " (run show)");
            return shown[n - 1];
        }

        #region Pages: layout, appearing, disappearing

        Page Root
        {
            get
            {
                var app = _activity?.Application;
                var main = app?.MainPage;
                return main?.Navigation.ModalStack.LastOrDefault() ?? main;
            }
        }

        static List<Page> Chain(Page root)
        {
            var chain = new List<Page>();
            for (var page = root; page != null && !chain.Contains(page);)
            {
                chain.Add(page);
                if (page is FlyoutPage flyoutPage)
                    page = flyoutPage.IsPresented ? flyoutPage.Flyout : flyoutPage.Detail;
                else if (page is IPageContainer<Page> container)
                    page = container.CurrentPage;
                else
                    page = null;
            }
            return chain;
        }

        /// <summary>What the renderers do after the app changed something: lay out the shown page, attach effects, send Appearing/Disappearing.</summary>
        internal void Refresh()
        {
            var root = Root;
            if (root == null || HasQuit)
                return;
            if (!root.IsPlatformEnabled)
                Enable(root);
            if (root.Bounds != ScreenArea)
                root.Layout(ScreenArea);
            var chain = Chain(root);
            foreach (var navigationPage in chain.OfType<NavigationPage>())
            {
                var area = navigationPage.CurrentPage != null && NavigationPage.GetHasNavigationBar(navigationPage.CurrentPage)
                    ? new Rectangle(0, NavigationBarHeight, navigationPage.Width, navigationPage.Height - NavigationBarHeight)
                    : new Rectangle(0, 0, navigationPage.Width, navigationPage.Height);
                if (navigationPage.ContainerArea != area)
                    navigationPage.ContainerArea = area;
            }
            if (chain.SequenceEqual(_chain))
                return;
            var old = _chain;
            _chain = chain;
            _shown = null;
            foreach (var page in old.AsEnumerable().Reverse().Where(p => !chain.Contains(p)))
                page.SendDisappearing();
            Walk();
            foreach (var page in chain.Where(p => !old.Contains(p)))
                page.SendAppearing();
        }

        #endregion

        #region Walk: the visible elements, in screen order

        List<Node> Walk()
        {
            var nodes = new List<Node>();
            var root = Root;
            if (root != null)
                Visit(root, 0, nodes);
            return nodes;
        }

        void Add(List<Node> nodes, VisualElement element, int depth, string text, Cell cell = null)
            => nodes.Add(new Node { Element = element, Cell = cell, Depth = depth, Text = text });

        void Visit(VisualElement element, int depth, List<Node> nodes)
        {
            if (!element.IsVisible || element.Opacity <= 0)
                return;
            if (!element.IsPlatformEnabled)
                Enable(element);

            switch (element)
            {
                case NavigationPage navigationPage:
                    Add(nodes, navigationPage, depth, Describe(navigationPage));
                    if (navigationPage.CurrentPage != null && NavigationPage.GetHasNavigationBar(navigationPage.CurrentPage))
                        Add(nodes, navigationPage, depth + 1, "NavigationBar" + Quote(navigationPage.CurrentPage.Title) + (navigationPage.StackDepth > 1 ? " back" : ""));
                    if (navigationPage.CurrentPage != null)
                        Visit(navigationPage.CurrentPage, depth + 1, nodes);
                    return;
                case FlyoutPage flyoutPage:
                    Add(nodes, flyoutPage, depth, Describe(flyoutPage));
                    Visit(flyoutPage.Detail, depth + 1, nodes);
                    if (flyoutPage.IsPresented)
                        Visit(flyoutPage.Flyout, depth + 1, nodes);
                    return;
                case IPageContainer<Page> container:
                    Add(nodes, element, depth, Describe(element));
                    if (container.CurrentPage != null)
                        Visit(container.CurrentPage, depth + 1, nodes);
                    return;
                case ListView listView:
                    Add(nodes, listView, depth, Describe(listView));
                    VisitCells(listView, depth + 1, nodes);
                    return;
                case ItemsView itemsView:
                    Add(nodes, itemsView, depth, Describe(itemsView));
                    foreach (var view in Realize(itemsView))
                        Visit(view, depth + 1, nodes);
                    return;
            }

            Add(nodes, element, depth, Describe(element));
            foreach (var child in ((IElementController)element).LogicalChildren.OfType<VisualElement>().ToList())
                Visit(child, depth + 1, nodes);
        }

        void VisitCells(ListView listView, int depth, List<Node> nodes)
        {
            var templated = ((ITemplatedItemsView<Cell>)listView).TemplatedItems;
            // A grouped list shows each group's header cell, then the group's cells.
            var cells = listView.IsGroupingEnabled
                ? Enumerable.Range(0, templated.Count).SelectMany(g => new[] { templated.GetGroup(g).HeaderContent }.Concat(templated.GetGroup(g).Cast<Cell>())).ToList()
                : templated.Cast<Cell>().ToList();
            var controller = (IListViewController)listView;
            double y = controller.HeaderElement is View header ? VisitHeaderOrFooter(listView, header, 0, depth, nodes) : 0;
            for (var i = 0; i < cells.Count; i++)
            {
                var cell = cells[i];
                if (cell is ViewCell viewCell && viewCell.View != null)
                {
                    var view = viewCell.View;
                    var height = !listView.HasUnevenRows && listView.RowHeight > 0 ? listView.RowHeight
                        : viewCell.Height > 0 ? viewCell.Height
                        : view.Measure(listView.Width, double.PositiveInfinity, MeasureFlags.IncludeMargins).Request.Height;
                    var bounds = new Rectangle(0, y, listView.Width, height);
                    if (view.Bounds != bounds)
                        view.Layout(bounds);
                    y += height;
                    Add(nodes, view, depth, "item " + (i + 1), cell);
                    Visit(view, depth + 1, nodes);
                }
                else
                {
                    var text = cell is TextCell textCell ? Quote(textCell.Text) + (string.IsNullOrEmpty(textCell.Detail) ? "" : Quote(textCell.Detail)) : "";
                    Add(nodes, listView, depth, "item " + (i + 1) + " " + cell.GetType().Name + text + (cell.IsEnabled ? "" : " (disabled)"), cell);
                }
            }
            if (controller.FooterElement is View footer)
                VisitHeaderOrFooter(listView, footer, y, depth, nodes);
        }

        /// <summary>The list's header or footer view, laid out above or below its rows; returns where the next row starts.</summary>
        double VisitHeaderOrFooter(ListView listView, View view, double y, int depth, List<Node> nodes)
        {
            if (!view.IsVisible)
                return y;
            var height = view.Measure(listView.Width, double.PositiveInfinity, MeasureFlags.IncludeMargins).Request.Height;
            var bounds = new Rectangle(0, y, listView.Width, height);
            if (view.Bounds != bounds)
                view.Layout(bounds);
            Visit(view, depth, nodes);
            return y + height;
        }

        /// <summary>The item views a CollectionView/CarouselView shows: made from its template, laid out one under the other (a carousel: the current one).</summary>
        IEnumerable<View> Realize(ItemsView itemsView)
        {
            var realized = _realized.GetOrCreateValue(itemsView);
            var items = itemsView.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            foreach (var gone in realized.Views.Keys.Where(k => !items.Contains(k)).ToList())
            {
                itemsView.RemoveLogicalChild(realized.Views[gone]);
                realized.Views.Remove(gone);
            }
            var views = new List<View>();
            foreach (var item in items)
            {
                if (!realized.Views.TryGetValue(item, out var view))
                {
                    var template = itemsView.ItemTemplate;
                    if (template is DataTemplateSelector selector)
                        template = selector.SelectTemplate(item, itemsView);
                    view = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
                    view.BindingContext = item;
                    itemsView.AddLogicalChild(view);
                    realized.Views[item] = view;
                }
                views.Add(view);
            }

            if (itemsView is CarouselView carousel)
            {
                // Every page has the carousel's size; the current one is on screen.
                var area = new Rectangle(0, 0, carousel.Width, carousel.Height);
                foreach (var view in views.Where(v => v.Bounds != area))
                    view.Layout(area);
                return carousel.Position >= 0 && carousel.Position < views.Count ? new[] { views[carousel.Position] } : Enumerable.Empty<View>();
            }

            double y = 0;
            foreach (var view in views)
            {
                var height = view.Measure(itemsView.Width, double.PositiveInfinity, MeasureFlags.IncludeMargins).Request.Height;
                var bounds = new Rectangle(0, y, itemsView.Width, height);
                if (view.Bounds != bounds)
                    view.Layout(bounds);
                y += height;
            }
            return views;
        }

        static string Quote(string text) => text == null ? "" : " \"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n") + "\"";

        static MethodInfo DrawTo(VisualElement element)
            => element.GetType().GetMethod("DrawTo", new[] { typeof(string) });

        string Describe(VisualElement element)
        {
            var text = new StringBuilder(element.GetType().Name);
            switch (element)
            {
                case Page page: text.Append(Quote(page.Title)); break;
                case Label label: text.Append(Quote(label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text)); break;
                case Button button: text.Append(Quote(button.Text)); break;
                case Entry entry: text.Append(string.IsNullOrEmpty(entry.Text) ? (string.IsNullOrEmpty(entry.Placeholder) ? "" : " placeholder" + Quote(entry.Placeholder)) : Quote(entry.IsPassword ? new string('*', entry.Text.Length) : entry.Text)); break;
                case Editor editor: text.Append(string.IsNullOrEmpty(editor.Text) ? " placeholder" + Quote(editor.Placeholder) : Quote(editor.Text)); break;
                case SearchBar searchBar: text.Append(string.IsNullOrEmpty(searchBar.Text) ? " placeholder" + Quote(searchBar.Placeholder) : Quote(searchBar.Text)); break;
                case Switch toggle: text.Append(toggle.IsToggled ? " on" : " off"); break;
                case CheckBox checkBox: text.Append(checkBox.IsChecked ? " checked" : " unchecked"); break;
                case Picker picker: text.Append(Quote(picker.SelectedItem?.ToString() ?? picker.Title)); break;
                case DatePicker datePicker: text.Append(Quote(datePicker.Date.ToString("d", CultureInfo.CurrentCulture))); break;
                case Slider slider: text.Append(" " + slider.Value.ToString(CultureInfo.InvariantCulture)); break;
                case ProgressBar progressBar: text.Append(" " + progressBar.Progress.ToString("0.##", CultureInfo.InvariantCulture)); break;
                case ActivityIndicator indicator: text.Append(indicator.IsRunning ? " running" : " stopped"); break;
                case WebView webView: text.Append(webView.Source is UrlWebViewSource url ? " " + url.Url : webView.Source is HtmlWebViewSource html ? " html(" + (html.Html?.Length ?? 0) + ")" : ""); break;
                case ImageButton imageButton: text.Append(ImageText(imageButton.Source)); break;
                case CarouselView carousel: text.Append(" position " + (carousel.Position + 1) + "/" + (carousel.ItemsSource?.Cast<object>().Count() ?? 0)); break;
                case ItemsView itemsView: text.Append(" " + (itemsView.ItemsSource?.Cast<object>().Count() ?? 0) + " items"); break;
                case ListView listView: text.Append(" " + (listView.ItemsSource?.Cast<object>().Count() ?? 0) + " items"); break;
            }
            if (element.GetType().GetProperty("SharedSource")?.GetValue(element) is string sharedSource)
                text.Append(" image " + sharedSource);
            else if (element is Image image)
                text.Append(ImageText(image.Source));
            if (DrawTo(element) != null)
                text.Append(" canvas " + Math.Round(element.Width) + "x" + Math.Round(element.Height));
            var (movedX, movedY) = (Math.Round(element.TranslationX, 1) + 0.0, Math.Round(element.TranslationY, 1) + 0.0);
            if (movedX != 0 || movedY != 0)
                text.Append(" moved " + movedX.ToString(CultureInfo.InvariantCulture) + "," + movedY.ToString(CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(element.StyleId) && element.StyleId != element.GetType().FullName)
                text.Append(" [" + element.StyleId + "]");
            if (!element.IsEnabled)
                text.Append(" (disabled)");
            return text.ToString();
        }

        static string ImageText(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file: return " image " + file.File;
                case UriImageSource uri: return " image " + uri.Uri;
                case null: return "";
                default: return " image";
            }
        }

        string Show()
        {
            _shown = Walk();
            var text = new StringBuilder();
            foreach (var alert in _alerts)
                text.AppendLine(AlertText(alert));
            for (var i = 0; i < _shown.Count; i++)
                text.Append(' ', _shown[i].Depth * 2).Append('#').Append(i + 1).Append(' ').AppendLine(_shown[i].Text);
            return text.ToString();
        }

        #endregion

        #region Touch and input

        string Tap(Node node, Point? point)
        {
            if (point != null)
                return TouchPlatformEffect.Tap(node.Element, point.Value) ? "" : "no touch effect on " + Describe(node.Element) + Environment.NewLine;
            // A finger on an element that takes no taps itself lands on whatever takes taps on top at its centre (e.g. a transparent button over a row).
            if (!IsTappable(node))
            {
                var bounds = Absolute(node.Element);
                var centre = new Point(bounds.Center.X, bounds.Center.Y);
                node = (_shown ?? Walk()).LastOrDefault(n => IsTappable(n) && ReceivesInput(n.Element) && Absolute(n.Element).Contains(centre)) ?? node;
            }
            var element = node.Element;
            if (!element.IsEnabled)
                return "disabled" + Environment.NewLine;
            if (node.Cell != null)
                return TapCell(node.Cell);
            switch (element)
            {
                // Pressed, Released and Clicked come back to back inside one main-thread step, so
                // no posted work can run between press and release, as it can during a real touch.
                case Button button: ((IButtonController)button).SendPressed(); ((IButtonController)button).SendReleased(); ((IButtonController)button).SendClicked(); return "";
                case ImageButton imageButton: ((IButtonController)imageButton).SendPressed(); ((IButtonController)imageButton).SendReleased(); ((IButtonController)imageButton).SendClicked(); return "";
                case Switch toggle: toggle.IsToggled = !toggle.IsToggled; return "";
                case CheckBox checkBox: checkBox.IsChecked = !checkBox.IsChecked; return "";
                case RadioButton radioButton: radioButton.IsChecked = true; return "";
                case Entry _:
                case Editor _:
                case SearchBar _:
                    SetFocus(element, true); return "";
            }
            for (Element e = element; e != null; e = e.Parent)
            {
                if (e is VisualElement ve && !ve.IsEnabled)
                    return "disabled" + Environment.NewLine;
                if (e is View view)
                {
                    var tap = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault(g => g.NumberOfTapsRequired <= 1)
                              ?? view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                    if (tap != null)
                    {
                        for (var i = 0; i < tap.NumberOfTapsRequired; i++)
                            tap.SendTapped(view);
                        return "";
                    }
                    if (view.GetType().GetProperty("Command")?.GetValue(view) is ICommand command)
                    {
                        var parameter = view.GetType().GetProperty("CommandParameter")?.GetValue(view);
                        if (command.CanExecute(parameter))
                            command.Execute(parameter);
                        return "";
                    }
                }
                if (e is Cell cell)
                    return TapCell(cell);
                if (e.Parent is SelectableItemsView itemsView && itemsView.SelectionMode != SelectionMode.None && e is View)
                {
                    itemsView.SelectedItem = e.BindingContext;
                    return "";
                }
            }
            return "nothing to tap" + Environment.NewLine;
        }

        static bool IsTappable(Node node)
        {
            var element = node.Element;
            return node.Cell != null
                   || element is Button || element is ImageButton || element is Switch || element is CheckBox || element is RadioButton
                   || element is Entry || element is Editor || element is SearchBar
                   || element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any()
                   || element.GetType().GetProperty("Command")?.GetValue(element) is ICommand
                   || element.Parent is SelectableItemsView itemsView && itemsView.SelectionMode != SelectionMode.None;
        }

        static bool ReceivesInput(VisualElement element)
        {
            if (element.InputTransparent)
                return false;
            for (var parent = element.Parent; parent != null; parent = parent.Parent)
                if (parent is VisualElement view && view.InputTransparent && (!(view is Layout layout) || layout.CascadeInputTransparent))
                    return false;
            return true;
        }

        /// <summary>Where the element is on the screen: its bounds moved by its parents' positions, translations and scrolling.</summary>
        static Rectangle Absolute(VisualElement element)
        {
            double x = 0, y = 0;
            for (Element e = element; e != null; e = e.Parent)
            {
                if (e is VisualElement view)
                {
                    x += view.X + view.TranslationX;
                    y += view.Y + view.TranslationY;
                }
                if (e != element && e is ScrollView scrollView)
                {
                    x -= scrollView.ScrollX;
                    y -= scrollView.ScrollY;
                }
            }
            return new Rectangle(x, y, element.Width, element.Height);
        }

        static string TapCell(Cell cell)
        {
            if (!(cell.Parent is ListView listView))
                return "nothing to tap" + Environment.NewLine;
            if (!cell.IsEnabled)
                return "disabled" + Environment.NewLine;
            var templated = ((ITemplatedItemsView<Cell>)listView).TemplatedItems;
            if (listView.IsGroupingEnabled)
            {
                for (var g = 0; g < templated.Count; g++)
                    if (templated.GetGroup(g).IndexOf(cell) is var inGroup && inGroup >= 0)
                        listView.NotifyRowTapped(g, inGroup, cell);
                return "";
            }
            var index = templated.Cast<Cell>().ToList().IndexOf(cell);
            listView.NotifyRowTapped(index, cell);
            return "";
        }

        static void SetFocus(VisualElement element, bool focused)
        {
            var key = (BindablePropertyKey)typeof(VisualElement).GetField("IsFocusedPropertyKey", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).GetValue(null);
            ((IVisualElementController)element).SetValueFromRenderer(key, focused);
        }

        string Type(Node node, string text)
        {
            var element = node.Element;
            if (!element.IsEnabled)
                return "disabled" + Environment.NewLine;
            SetFocus(element, true);
            switch (element)
            {
                case Entry entry: entry.Text = text; ((IEntryController)entry).SendCompleted(); break;
                case Editor editor: editor.Text = text; ((IEditorController)editor).SendCompleted(); break;
                case SearchBar searchBar: searchBar.Text = text; ((ISearchBarController)searchBar).OnSearchButtonPressed(); break;
                default: return "not a text field" + Environment.NewLine;
            }
            SetFocus(element, false);
            return "";
        }

        /// <summary>A user's swipe: the vertical ScrollView N (or the nearest one around element N) stands at Y, as the platform reports a scroll (ScrollY set, Scrolled raised).</summary>
        static string Scroll(Node node, double y)
        {
            for (Element e = node.Element; e != null; e = e.Parent)
                if (e is ScrollView scrollView && scrollView.Orientation != ScrollOrientation.Horizontal)
                {
                    SetScrolled(scrollView, new Point(scrollView.ScrollX, y));
                    return "";
                }
            return "not in a vertical scroll view" + Environment.NewLine;
        }

        /// <summary>Drags list item N onto the place of item M: the list (a view with DragAndDrop(int from, int to), e.g. Sharpnado's HorizontalListView) moves it as its drag and drop does.</summary>
        static string Drag(Node from, Node to)
        {
            for (Element list = from.Element; list != null; list = list.Parent)
            {
                var dragAndDrop = list.GetType().GetMethod("DragAndDrop", new[] { typeof(int), typeof(int) });
                if (dragAndDrop == null)
                    continue;
                var items = (list.GetType().GetProperty("ItemsSource")?.GetValue(list) as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
                int IndexIn(Element element)
                {
                    for (; element != null && element != list; element = element.Parent)
                        if (element.BindingContext != null && items.Contains(element.BindingContext))
                            return items.IndexOf(element.BindingContext);
                    return -1;
                }
                var fromIndex = IndexIn(from.Element);
                var toIndex = IndexIn(to.Element);
                if (fromIndex < 0 || toIndex < 0)
                    return "not items of the same list" + Environment.NewLine;
                return dragAndDrop.Invoke(list, new object[] { fromIndex, toIndex }) is false ? "not moved" + Environment.NewLine : "";
            }
            return "not a draggable list item" + Environment.NewLine;
        }

        #endregion

        #region Canvas

        /// <summary>Draws canvas N to a PNG file: the canvas (a view with DrawTo(string pngPath), e.g. the SKCanvasView stand-in) paints itself.</summary>
        static string Png(Node node, string file)
        {
            var drawTo = DrawTo(node.Element);
            if (drawTo == null)
                return "not a canvas" + Environment.NewLine;
            return drawTo.Invoke(node.Element, new object[] { file }) is false ? "canvas has no size" + Environment.NewLine : "";
        }

        #endregion

        #region Alerts

        void Alert(object args)
        {
            _alerts.Add(args);
            Print(AlertText(args));
        }

        static string AlertText(object args)
        {
            switch (args)
            {
                case AlertArguments alert:
                    return "[alert] " + alert.Title + (string.IsNullOrEmpty(alert.Message) ? "" : ": " + alert.Message.Replace("\n", " ")) +
                           (alert.Accept != null ? " [" + alert.Accept + "]" : "") + " [" + alert.Cancel + "]";
                case ActionSheetArguments sheet:
                    return "[alert] " + sheet.Title + ": " + string.Join(" ", sheet.Buttons.Select(b => "[" + b + "]")) +
                           (sheet.Destruction != null ? " [" + sheet.Destruction + "]" : "") + (sheet.Cancel != null ? " [" + sheet.Cancel + "]" : "");
                default:
                    return "[alert] " + args;
            }
        }

        string Answer(string text)
        {
            var args = _alerts.FirstOrDefault();
            if (args == null)
                return "no alert" + Environment.NewLine;
            _alerts.RemoveAt(0);
            switch (args)
            {
                case AlertArguments alert: alert.SetResult(text == alert.Accept); break;
                case ActionSheetArguments sheet: sheet.SetResult(text); break;
            }
            return "";
        }

        /// <summary>An alert left open when another command comes is dismissed, as a tap beside it does.</summary>
        void CancelAlerts()
        {
            foreach (var args in _alerts.ToList())
            {
                _alerts.Remove(args);
                switch (args)
                {
                    case AlertArguments alert: alert.SetResult(false); break;
                    case ActionSheetArguments sheet: sheet.SetResult(sheet.Cancel); break;
                }
            }
        }

        #endregion

        /// <summary>Console output of the app and the other stand-ins goes to the screen's output.</summary>
        sealed class ScreenWriter : TextWriter
        {
            internal static TextWriter Original = Console.Out;
            readonly StringBuilder _line = new StringBuilder();

            public ScreenWriter(TextWriter original) => Original = original;

            public override Encoding Encoding => Encoding.UTF8;

            /// <summary>
            /// Text reaches Print only at each newline, so a last write without one stays held,
            /// unlike the console, which shows it at once.
            /// </summary>
            public override void Write(char value)
            {
                lock (_line)
                {
                    if (value == '\n')
                    {
                        var line = _line.ToString().TrimEnd('\r');
                        _line.Clear();
                        Print(line);
                    }
                    else
                        _line.Append(value);
                }
            }
        }
    }
}
