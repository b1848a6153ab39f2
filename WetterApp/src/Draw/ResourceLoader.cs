using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using SkiaSharp;

namespace WetterApp.Draw
{
    /// <summary>
    /// Loads the fonts and images embedded under WetterApp.Draw.Resources. Each typeface and bitmap
    /// is loaded once and kept, because the charts ask for them on every frame.
    /// </summary>
    public class ResourceLoader
    {
        public enum WeatherImageLoadMode
        {
            day,
            night
        }

        public enum WeatherImageLoadSize
        {
            large
        }

        const string Root = "WetterApp.Draw.";

        public static ResourceLoader Current { get; } = new ResourceLoader();

        static readonly Assembly assembly = typeof(ResourceLoader).Assembly;
        static readonly ConcurrentDictionary<string, SKTypeface> typefaces = new ConcurrentDictionary<string, SKTypeface>();
        static readonly ConcurrentDictionary<string, SKBitmap> images = new ConcurrentDictionary<string, SKBitmap>();

        /// <summary>
        /// A font file that holds no font (a placeholder) gives the default typeface.
        /// </summary>
        public SKTypeface GetTypeface(string file)
        {
            return typefaces.GetOrAdd(file, f =>
            {
                using (var stream = assembly.GetManifestResourceStream(Root + "Resources.Fonts." + f))
                using (var data = SKData.Create(stream))
                    return (data == null ? null : SKTypeface.FromData(data)) ?? SKTypeface.Default;
            });
        }

        /// <summary>
        /// Suffix is the name below WetterApp.Draw, e.g. "Resources.Png.buttonweiter.png".
        /// </summary>
        public SKBitmap GetImage(string suffix)
        {
            return images.GetOrAdd(suffix, s =>
            {
                using (var stream = assembly.GetManifestResourceStream(Root + s))
                    return SKBitmap.Decode(stream);
            });
        }

        public SKBitmap GetWeatherImage(string file, WeatherImageLoadMode mode, WeatherImageLoadSize size)
        {
            return GetImage(WeatherImagePath(file, mode.ToString(), size.ToString()));
        }

        /// <summary>
        /// Mode is "day" or "night", size "large".
        /// </summary>
        public SKBitmap GetWeatherImage(string file, string mode, string size)
        {
            return GetWeatherImage(file, (WeatherImageLoadMode)Enum.Parse(typeof(WeatherImageLoadMode), mode), (WeatherImageLoadSize)Enum.Parse(typeof(WeatherImageLoadSize), size));
        }

        /// <summary>
        /// A new stream on each call; the caller disposes it.
        /// </summary>
        public Stream GetWeatherImageStream(string file, string mode, string size)
        {
            return assembly.GetManifestResourceStream(Root + WeatherImagePath(file, mode, size));
        }

        static string WeatherImagePath(string file, string mode, string size)
        {
            return $"Resources.Png.Wetter.{mode}.{size}.{file}";
        }
    }
}
