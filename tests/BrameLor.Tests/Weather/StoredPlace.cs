using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using BrameLor.Sync.Api;
using Newtonsoft.Json;
using SkiaSharp;

namespace BrameLor.Tests.Weather
{
    /// <summary>
    /// A device that walked the intro once (postcode 80331 typed, the result tapped), so it holds a stored place.
    /// Each test starts its phone on a copy of that device.
    /// </summary>
    public sealed class StoredPlace
    {
        readonly string folder;

        public StoredPlace()
        {
            using var phone = new Phone();
            folder = phone.DataFolder;
            FirstRun.IntroTests.PickPlace(phone, "80331", "80331 München");
            ShowUntil(phone, s => s.Contains("MainPage") && s.Contains("(heute)"));
        }

        /// <summary>A phone on a fresh copy of the device, shown once its weather screen is up.</summary>
        public Phone Start(params (string Key, string Value)[] settings)
        {
            var copy = Directory.CreateTempSubdirectory("phone").FullName;
            foreach (var file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(copy, Path.GetRelativePath(folder, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            var phone = new Phone(copy, settings.ToDictionary(s => s.Key, s => s.Value));
            ShowUntil(phone, s => s.Contains("WeatherView") && s.Contains("SKCanvasView"));
            return phone;
        }

        public static string ShowUntil(Phone phone, Func<string, bool> condition) => phone.ShowUntil(condition);

        /// <summary>The first plain Button listed below the first (or last) line that contains the text.</summary>
        public static int ButtonBelow(Phone phone, string text, bool last = false)
        {
            var index = last ? Array.FindLastIndex(phone.Screen, l => l.Contains(text)) : Array.FindIndex(phone.Screen, l => l.Contains(text));
            var line = phone.Screen.Skip(index + 1).First(l => Regex.IsMatch(l, @"#\d+ Button\s*(\[\w+\])?$"));
            return int.Parse(Regex.Match(line, @"#(\d+)").Groups[1].Value);
        }

        /// <summary>Numbers and widths of the chart canvases of the last show, top to bottom.</summary>
        public static (int Number, int Width)[] Canvases(Phone phone) =>
            phone.Screen.Select(l => Regex.Match(l, @"#(\d+) SKCanvasView canvas (\d+)x"))
                .Where(m => m.Success)
                .Select(m => (int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value)))
                .ToArray();

        /// <summary>Draws canvas N to a PNG and returns its bytes.</summary>
        public static byte[] Png(Phone phone, int canvas)
        {
            var file = Path.Combine(phone.DataFolder, $"canvas{canvas}.png");
            File.Delete(file);
            phone.Do($"png {canvas} {file}");
            return File.ReadAllBytes(file);
        }

        /// <summary>True when the picture holds more than one colour.</summary>
        public static bool IsDrawn(byte[] png)
        {
            using var bitmap = SKBitmap.Decode(png);
            return bitmap.Pixels.Distinct().Skip(1).Any();
        }

        /// <summary>The forecast the server gives for the stored place.</summary>
        public static ResultDto Forecast() => Get<ResultDto>("/api/app-api.php?s=80331");

        /// <summary>The sayings the server gives.</summary>
        public static List<SpruchDefinitionDto> Sayings() => Get<List<SpruchDefinitionDto>>("/wetter_sprueche");

        static T Get<T>(string path)
        {
            using var client = new HttpClient();
            return JsonConvert.DeserializeObject<T>(client.GetStringAsync(Phone.ServerUrl + path).Result);
        }
    }
}
