/*
 * Logs page-opened and app events through an injected Logger at Info level, carrying string
 * key/value parameters. The instance methods add fixed German keys to the caller's dictionary, or
 * to a new one, before logging. The static helpers flatten string arrays, turn alternating
 * key/value arguments into a dictionary and merge dictionaries.
 */
using System.Collections.Generic;
using AppToolsV3.Logging;

namespace AppToolsV3.Helpers
{
	public class EventTrackerHelper
	{
		private readonly Logger _logger;

		public enum ErrorSeverity
		{
			Warning = 0,
			Error = 1,
			Fatal = 2
		}


		public EventTrackerHelper(Logger logger)
		{
			_logger = logger;
		}

		public void TrackOpenPageEvent(IDictionary<string, string> parameters = null)
		{
			if (parameters == null)
				parameters = new Dictionary<string, string>();
			_logger.Info("Seite geöffnet", null, parameters);
		}

		public void TrackOpenPageEvent(string pageName, IDictionary<string, string> parameters = null)
		{
			if (parameters == null)
				parameters = new Dictionary<string, string>();

			// This writes into the caller's own dictionary. Add throws ArgumentException if that
			// dictionary already holds "Seite".
			parameters.Add("Seite", pageName);
			_logger.Info("Seite geöffnet", null, parameters);
		}

		public void TrackOpenPageEvent(string pageName, string fromPage, IDictionary<string, string> parameters = null)
		{
			if (parameters == null)
				parameters = new Dictionary<string, string>();

			parameters.Add("Seite", pageName);
			parameters.Add("Von Seite", fromPage);
			_logger.Info("Seite geöffnet", null, parameters);
		}

		public void TrackAppEvent(string eventName, IDictionary<string, string> parameters = null)
		{
			if (parameters == null)
				parameters = new Dictionary<string, string>();

			parameters.Add("App-Event-Bezeichnung", eventName);
			_logger.Info("App-Event", null, parameters);
		}

		public static string[] Join(params string[][] strings)
		{
			if (strings.Length == 0)
				return new string[] { };
			// With a single array, that same instance is returned, not a copy.
			if (strings.Length == 1)
				return strings[0];

			var length = 0;
			foreach (var s in strings)
				length += s.Length;
			var join = new string[length];
			var pos = 0;
			foreach (var s in strings)
			{
				foreach (var text in s)
					join[pos++] = text;
			}
			return join;
		}

		public static string[] AsStrings(params object[] objects)
		{
			var strings = new string[objects.Length];
			for (var i = 0; i < objects.Length; i++)
				strings[i] = objects[i] as string;
			return strings;
		}

		public static Dictionary<string, string> ToParameters(params object[] keyValuePairs)
		{
			var keyValuePairsStrings = new string[keyValuePairs.Length];
			for (var i = 0; i < keyValuePairs.Length; i++)
				keyValuePairsStrings[i] = keyValuePairs[i]?.ToString() ?? "null";
			return ToParameters(keyValuePairsStrings);
		}

		public static Dictionary<string,string> ToParameters(params string[] keyValuePairs)
		{
			// An odd count throws before anything is added. A repeated key makes Dictionary.Add
			// throw.
			if ((keyValuePairs.Length % 2) != 0)
				throw new System.ArgumentException("Für einen Key wurde kein Value angegeben.", nameof(keyValuePairs));
			var parameters = new Dictionary<string, string>();
			for (var i = 0; i < keyValuePairs.Length; i+= 2)
				parameters.Add(keyValuePairs[i], keyValuePairs[i + 1]);
			return parameters;
		}

		public static Dictionary<string,string> Join(params Dictionary<string,string>[] dictionaries)
		{
			if (dictionaries.Length == 0)
				return new Dictionary<string, string>();
			// A single dictionary is returned as is. With several, a key present in more than one
			// of them makes Add throw ArgumentException.
			if (dictionaries.Length == 1)
				return dictionaries[0];
			var parameters = new Dictionary<string, string>();
			foreach (var dictionary in dictionaries)
				foreach (var key in dictionary.Keys)
					parameters.Add(key, dictionary[key]);
			return parameters;
		}
	}
}
