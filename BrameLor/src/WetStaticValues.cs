/*
 * Exposes app-wide settings stored as strings in DBContext.Instance.AppSettings: the installation
 * GUID, the selected city, five display toggles and the column mode. A missing value is written
 * with a default on first read, either a new GUID, true or AlleSpalten. Setters store the value's
 * string form and announce the change through WetMessageEvents. The toggles and column mode use
 * CallerMemberName, so each property's own name is its storage key.
 */
using AppToolsV3.Api;
using AppToolsV3.LocalDB.LiteDB;
using BrameLor.Models;
using BrameLor.Models.Enums;
using BrameLor.Sync.Api;
using BrameLor.Sync.Controller;
using System;
using System.Runtime.CompilerServices;

namespace BrameLor
{
    public static class WetStaticValues
    {
		// Props für DB
#region DB

		public static Guid InstallationId
		{
			// SetDefaultGUID runs only when no value is stored, so the GUID is generated once and
			// reused on every later read.
			get => Guid.Parse(DBContext.Instance.AppSettings[nameof(InstallationId)] ?? SetDefaultGUID());
		}
		private static string SetDefaultGUID()
		{
			var guid = Guid.NewGuid();
			DBContext.Instance.AppSettings[nameof(InstallationId)] = guid.ToString();
			return guid.ToString();
		}
		public static int? GlobalSelectedCityId
		{
			get
			{
				var raw = DBContext.Instance.AppSettings[nameof(GlobalSelectedCityId)];
				// A missing key gives null, and a stored string is parsed back into the city id.
				return raw == null ? null : int.Parse(raw);
			}
			set
			{
				// Null is rejected so that a set selection cannot be cleared. The change event
				// fires on every set, even when the id is unchanged.
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value), "Es muss immer eine Stadt gewählt sein");
				}

				DBContext.Instance.AppSettings[nameof(GlobalSelectedCityId)] = value.Value.ToString();
				WetMessageEvents.GlobalSelectedCityIdChangedEvent.Send(new object(), value.Value);
			}
		}

		public static CityDto? GlobalSelectedCity
		{
			get
			{
				var id = GlobalSelectedCityId;

				if (id == null) return null;

				// The city comes from the stored weather data for that id, and is null when no
				// such entry exists.
				return WeatherDataDBController.GetWeatherDataById(id.Value)?.City;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value), "Es muss immer eine Stadt gewählt sein");
				}

				GlobalSelectedCityId = value.Id;
			}
		}


		public static bool IsNiederschlagActive
		{
			get => GetOrInit();
			set => SetProperty(value);
		}

		public static bool IsTemperaturActive
		{
			get => GetOrInit();
			set => SetProperty(value);
		}

		public static bool IsWindActive
		{
			get => GetOrInit();
			set => SetProperty(value);
		}

		public static bool IsLuftfeuchteActive
		{
			get => GetOrInit();
			set => SetProperty(value);
		}

		public static bool IsLuftdruckActive
		{
			get => GetOrInit();
			set => SetProperty(value);
		}

		public static SpaltenMode SpaltenMode
		{
			get
			{
				var raw = DBContext.Instance.AppSettings[nameof(SpaltenMode)];
				if (raw == null)
				{
					DBContext.Instance.AppSettings[nameof(SpaltenMode)] = nameof(SpaltenMode.AlleSpalten);
					return SpaltenMode.AlleSpalten;
				}

				// Only the first read writes a default. Later reads parse the stored enum name.
				return (SpaltenMode)Enum.Parse(typeof(SpaltenMode), raw);
			}
			set => SetProperty(value);
		}

		/// <summary>
		/// A missing key is persisted as "True" and returns true. Any other stored string reads as
		/// false.
		/// </summary>
		private static bool GetOrInit([CallerMemberName] string name = null)
		{
			var raw = DBContext.Instance.AppSettings[name];
			if (raw == null)
			{
				DBContext.Instance.AppSettings[name] = bool.TrueString;

				return true;
			}

			return raw == bool.TrueString;
		}

		private static void SetProperty(object value, [CallerMemberName] string key = null)
		{
			var oldValue = DBContext.Instance.AppSettings[key];
			var newValue = value?.ToString();

			// When the string form is unchanged, the write and EinstellungChangedEvent are
			// skipped. For example, setting IsWindActive to true while "True" is stored does
			// neither.
			if (oldValue == newValue)
				return;

			DBContext.Instance.AppSettings[key] = newValue;
			WetMessageEvents.EinstellungChangedEvent.Send(new object(), key);
		}
		#endregion

		public static SessionHelper SessionHelper { get; } = new(MRService.Instance);
	}
}
