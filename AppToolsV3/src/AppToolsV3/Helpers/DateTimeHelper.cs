/*
 * Converts DateTime values to and from round-trip "O" strings, which keep full precision and the
 * Kind, so parsing restores the same value.
 */
using System;
using System.Globalization;

namespace AppToolsV3.Helpers
{
	public static class DateTimeHelper
	{
		private const string _roundTripFormat = "O";

		public static string ToDatabaseString(DateTime dateTime)
			=> dateTime.ToString(_roundTripFormat);
		/// <summary>
		/// ParseExact throws FormatException on any text that does not match that pattern.
		/// </summary>
		public static DateTime FromDatabaseString(string dateTimeString)
			=> DateTime.ParseExact(dateTimeString, _roundTripFormat, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
	}
}
