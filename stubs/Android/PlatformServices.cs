// Stand-in for Xamarin.Forms.Platform.Android: the Xamarin.Forms platform services of the stand-in phone
// (main thread, timers, ticker, named sizes, native size estimates, device info, system resources).
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Answers Xamarin.Forms' platform questions for a phone without native views. Main-thread work
    /// and timers go to the shared MainLoop, and streams are fetched through AndroidClientHandler.
    /// Native sizes come from NativeSize, which estimates text at 0.55 of the font size per
    /// character and 1.2 per line, and gives controls fixed sizes. StandinTicker drives animation
    /// frames from a 16 ms loop timer, and StandinDeviceInfo fixes a 411 x 823 portrait screen at
    /// density 2.625.
    /// </summary>
    internal sealed class StandinPlatformServices : IPlatformServices
    {
        readonly MainLoop _loop = MainLoop.Instance;

        public bool IsInvokeRequired => !_loop.IsMainThread;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// The theme is always Light, unlike Android, which reports Dark when the phone's dark
        /// theme is on.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => _loop.Post(action);

        public void StartTimer(TimeSpan interval, Func<bool> callback) => _loop.AddTimer(interval, callback);

        public Ticker CreateTicker() => new StandinTicker(_loop);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Default: return 14;
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: throw new ArgumentOutOfRangeException(nameof(size));
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient(new global::Xamarin.Android.Net.AndroidClientHandler()))
            {
                var response = await client.GetAsync(uri, cancellationToken).ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                    return null;
                return new MemoryStream(await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
            }
        }

        /// <summary>
        /// Isolated storage is refused with NotSupportedException, unlike Android, which gives the
        /// app its isolated store.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("No isolated storage on the stand-in phone.");

        /// <summary>
        /// Opening a link only prints a device line, whereas Android starts an activity for it,
        /// such as the browser.
        /// </summary>
        public void OpenUriAction(Uri uri) => Screen.Print("[device] open " + uri);

        public void QuitApplication() => Screen.Print("[device] quit");

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            => NativeSize.Estimate(view, widthConstraint, heightConstraint);
    }

    /// <summary>Animation frames every 16 ms on the main loop.</summary>
    internal sealed class StandinTicker : Ticker
    {
        readonly MainLoop _loop;
        int _generation;
        bool _enabled;

        public StandinTicker(MainLoop loop) => _loop = loop;

        protected override void EnableTimer()
        {
            if (_enabled)
                return;
            _enabled = true;
            var generation = ++_generation;
            _loop.AddTimer(TimeSpan.FromMilliseconds(16), () =>
            {
                if (!_enabled || generation != _generation)
                    return false;
                SendSignals();
                return _enabled && generation == _generation;
            });
        }

        protected override void DisableTimer() => _enabled = false;
    }

    internal sealed class StandinDeviceInfo : DeviceInfo
    {
        public const double Width = 411, Height = 823, Density = 2.625;

        public StandinDeviceInfo() => CurrentOrientation = DeviceOrientation.Portrait;

        public override Size PixelScreenSize => new Size(Math.Round(Width * Density), Math.Round(Height * Density));

        public override Size ScaledScreenSize => new Size(Width, Height);

        public override double ScalingFactor => Density;
    }

    /// <summary>The system styles Device.Styles names, as the phone's theme gives them.</summary>
    internal sealed class StandinSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            void Add(string key, double size) => resources[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
            Add(Device.Styles.TitleStyleKey, 24);
            Add(Device.Styles.SubtitleStyleKey, 16);
            Add(Device.Styles.BodyStyleKey, 16);
            Add(Device.Styles.CaptionStyleKey, 12);
            Add(Device.Styles.ListItemTextStyleKey, 16);
            Add(Device.Styles.ListItemDetailTextStyleKey, 14);
            return resources;
        }
    }

    /// <summary>What the phone's native views would measure: text from its length and font size, fixed sizes for controls.</summary>
    internal static class NativeSize
    {
        const double CharWidth = 0.55, LineHeight = 1.2;

        static double Finite(double value, double fallback) => double.IsInfinity(value) || double.IsNaN(value) ? fallback : value;

        internal static Size Text(string text, double fontSize, double widthConstraint)
        {
            if (string.IsNullOrEmpty(text))
                return new Size(0, fontSize * LineHeight);
            if (fontSize <= 0)
                fontSize = 14;
            double width = 0;
            int lines = 0;
            var maxWidth = Finite(widthConstraint, double.MaxValue);
            foreach (var line in text.Replace("\r", "").Split('\n'))
            {
                var lineWidth = line.Length * fontSize * CharWidth;
                var wrapped = Math.Max(1, (int)Math.Ceiling(lineWidth / Math.Max(1, maxWidth)));
                lines += wrapped;
                width = Math.Max(width, Math.Min(lineWidth, maxWidth));
            }
            return new Size(Math.Ceiling(width), Math.Ceiling(lines * fontSize * LineHeight));
        }

        internal static SizeRequest Estimate(VisualElement view, double widthConstraint, double heightConstraint)
        {
            Size size;
            switch (view)
            {
                case Label label:
                    var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    var padding = label.Padding;
                    size = Text(text, label.FontSize, widthConstraint - padding.HorizontalThickness);
                    if (label.MaxLines > 0)
                        size = new Size(size.Width, Math.Min(size.Height, label.MaxLines * label.FontSize * LineHeight));
                    size = new Size(size.Width + padding.HorizontalThickness, size.Height + padding.VerticalThickness);
                    break;
                case Button button:
                    var textSize = Text(button.Text, button.FontSize, widthConstraint - 32);
                    size = new Size(textSize.Width + 32 + button.Padding.HorizontalThickness, Math.Max(48, textSize.Height + 24));
                    break;
                case Entry entry:
                    size = new Size(Math.Max(100, Text(string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text, entry.FontSize, double.PositiveInfinity).Width + 16), Math.Ceiling(entry.FontSize * LineHeight + 24));
                    break;
                case Editor editor:
                    size = Text(string.IsNullOrEmpty(editor.Text) ? editor.Placeholder : editor.Text, editor.FontSize, widthConstraint - 16);
                    size = new Size(Math.Max(100, size.Width + 16), size.Height + 24);
                    break;
                case SearchBar searchBar:
                    size = new Size(Finite(widthConstraint, StandinDeviceInfo.Width), 48);
                    break;
                case Switch _:
                    size = new Size(51, 31);
                    break;
                case CheckBox _:
                    size = new Size(32, 32);
                    break;
                case ActivityIndicator _:
                    size = new Size(40, 40);
                    break;
                case ProgressBar _:
                    size = new Size(Finite(widthConstraint, 100), 4);
                    break;
                case Slider _:
                case Stepper _:
                case Picker _:
                case DatePicker _:
                case TimePicker _:
                    size = new Size(Finite(widthConstraint, 100), 48);
                    break;
                case Image image:
                    size = image.Source == null || image.Source.IsEmpty ? new Size(0, 0) : new Size(24, 24);
                    break;
                default:
                    // Views that fill what they get: web views, lists, canvases.
                    size = new Size(Finite(widthConstraint, StandinDeviceInfo.Width), Finite(heightConstraint, StandinDeviceInfo.Height));
                    break;
            }
            return new SizeRequest(size, new Size(Math.Min(size.Width, 40), Math.Min(size.Height, 40)));
        }
    }
}
