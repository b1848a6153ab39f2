/*
 * String helpers for line splitting, repetition, clipping, culture-aware case-insensitive search
 * and conversion to a stream.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace AppToolsV3.Helpers.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Lines are produced lazily, so a null string throws only once enumeration begins; \r, \n
        /// and \r\n each end a line.
        /// </summary>
        public static IEnumerable<string> ReadLines(this string s)
        {
            using var sr = new StringReader(s);
            while (sr.ReadLine() is string line)
                yield return line;
        }


        /// <summary>
        /// Example: "ab".Times(3) builds "ababab", and a count of 1 returns s unchanged.
        /// </summary>
        public static string Times(this string s, int count)
        {
            if (count <= 0)
                throw new ArgumentException("Die Anzahl muss größer als 0 sein.", nameof(count));

            var stringBuilder = new StringBuilder(s);
            for (int i = 1; i < count; i++)
                stringBuilder.Append(s);

            return stringBuilder.ToString();
        }

        /// <summary>
        /// A negative maxLength makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public static string LeftSubstring(this string s, int maxLength)
        {
            if (s.Length <= maxLength)
                return s;

            return s.Substring(0, maxLength);
        }

        /// <summary>
        /// Keeps the last maxLength characters; for example, "abcdef" with 2 gives "ef".
        /// </summary>
        public static string RightSubstring(this string s, int maxLength)
        {
            if (s.Length <= maxLength)
                return s;

            return s.Substring(s.Length - maxLength, maxLength);
        }

        /// <summary>
        /// Two nulls count as a match. An empty search string matches any non-null s, because
        /// IndexOf returns 0. Case folding follows the current culture.
        /// </summary>
        public static bool ContainsIgnoreCase(this string s, string contains)
        {
            if (s is null && contains is null)
                return true;
            if (s is null || contains is null)
                return false;

            var compareInfo = CultureInfo.CurrentCulture.CompareInfo;

            return compareInfo.IndexOf(s, contains, CompareOptions.IgnoreCase) >= 0;
        }

        /// <summary>
        /// Writes the text as UTF-8 into a MemoryStream rewound to position 0.
        /// </summary>
        public static Stream ToStream(this string s)
        {
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }
    }
}
