using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace BrameLor.Tests.Places
{
    /// <summary>Steps on the weather view's place strip, the place search and "Meine Orte", as a user takes them.</summary>
    static class Places
    {
        /// <summary>A fresh device through the intro, with München (80331) as its first place.</summary>
        public static Phone StartWithMuenchen()
        {
            var phone = new Phone();
            FirstRun.IntroTests.PickPlace(phone, "80331", "\"80331 München\"");
            WaitFor(phone, "München");
            return phone;
        }

        /// <summary>The number of the last element on the screen whose line contains the text (the strip on top is the last copy).</summary>
        public static int Last(Phone phone, string text) =>
            int.Parse(Regex.Match(phone.Screen.Last(l => l.Contains(text)), @"#(\d+)").Groups[1].Value);

        public static string TapLast(Phone phone, string text)
        {
            phone.Show();
            if (!phone.Screen.Any(l => l.Contains(text)))
                phone.ShowUntil(text);
            return phone.Do("tap " + Last(phone, text));
        }

        /// <summary>In the open place search: types the text and picks the result.</summary>
        public static void AddBySearch(Phone phone, string text, string result)
        {
            phone.ShowUntil("OrtSearchView");
            phone.Do($"type {Last(phone, "[Entry]")} {text}");
            phone.ShowUntil($"\"{result}\"");
            phone.Do("tap " + (Last(phone, $"\"{result}\"") + 1));
            var place = result.Substring(result.IndexOf(' ') + 1);
            phone.ShowUntil(s => !s.Contains("OrtSearchView") && s.Contains($"\"{place}\" [LblName]"));
        }

        /// <summary>Waits until the weather view's header names the place.</summary>
        public static void WaitFor(Phone phone, string place) => phone.ShowUntil(s =>
        {
            var lines = s.Split('\n');
            var shown = Array.FindLastIndex(lines, l => l.Contains("(heute)"));
            return shown >= 0 && shown + 1 < lines.Length && lines[shown + 1].Contains($"\"{place}\"");
        });

        /// <summary>The places of the strip on top, in order.</summary>
        public static string[] Strip(Phone phone)
        {
            phone.Show(1);
            var top = Array.FindLastIndex(phone.Screen, l => l.Contains(" OrteControl"));
            return phone.Screen.Skip(top).TakeWhile(l => !l.Contains("[BtnAdd]"))
                .Where(l => l.Contains("[LblName]")).Select(l => l.Split('"')[1]).ToArray();
        }

        /// <summary>The place marked in the strip and the place the weather view's header names.</summary>
        public static (string marked, string shown) Selected(Phone phone)
        {
            phone.Show(1);
            var marked = Array.FindLastIndex(phone.Screen, l => l.Contains("[BoxViewSelected]"));
            var shown = Array.FindLastIndex(phone.Screen, l => l.Contains("(heute)"));
            return (phone.Screen[marked - 1].Split('"')[1], phone.Screen[shown + 1].Split('"')[1]);
        }
    }
}
