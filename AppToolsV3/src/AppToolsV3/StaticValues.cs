/*
 * Holds global app state in one static class: colors, fonts and styles from a shared resource
 * dictionary, settings persisted in the LiteDB settings collections, backend configuration and
 * screen metrics. Boolean settings are stored as bool.ToString text and compared with
 * bool.TrueString. Debug mode gates both the version suffix and the time offset that the DateTime
 * helpers apply.
 */
using AppToolsV3.Api;
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Logging;
using AppToolsV3.Models;
using AppToolsV3.Resources.Xaml;
using AppToolsV3.Services;
using Microsoft.Azure.NotificationHubs;
using Newtonsoft.Json;
using System;
using System.Globalization;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AppToolsV3
{
	public static class StaticValues
	{
		#region Colors
		public static Color Gray => (Color)Resources["Gray"];
		public static Color MRGreen => (Color)Resources["MR Green"];
        public static Color MRBlack => (Color)Resources["MR Black"];
        public static Color MRRed => (Color)Resources["MR Red"];
        public static Color MRBlackLight => (Color)Resources["MR Black Light"];

        public static string LatoBlack => (string)Resources["LatoBlack"];
        public static string LatoRegular => (string)Resources["LatoRegular"];
		#endregion Colors

		#region Styles
		public static Style LabelRegular => (Style)Resources["LabelRegular"];
		public static Style LabelBlack => (Style)Resources["LabelBlack"];
		public static Style ButtonRegular => (Style)Resources["ButtonRegular"];
		public static Style ButtonBlack => (Style)Resources["ButtonBlack"];
		public static Style EntryRegular => (Style)Resources["EntryRegular"];
		public static Style EntryBlack => (Style)Resources["EntryBlack"];
		public static Style EditorRegular => (Style)Resources["EditorRegular"];
		public static Style EditorBlack => (Style)Resources["EditorBlack"];
		#endregion Styles

		public static bool IsDebugMode
		{
			// Reads false when the stored text is anything other than bool.TrueString.
			get => DBContext.Instance.AppSettings["IsDebugMode"] == bool.TrueString;
			set => DBContext.Instance.AppSettings["IsDebugMode"] = value.ToString();
		}

		public static string SKU { get; set; }

		static string _version = null;
		public static string Version
		{
			get
			{
				// Built once and cached, so a later change to IsDebugMode does not alter the text
				// until restart.
				if(_version == null)
				{
					_version = $"Version: {AppInfo.Version}";

					// In debug mode the compile time is appended in local time as day.month.year
					// hours:minutes.
					if (IsDebugMode)
						_version += $" ({CompileTime.ToLocalTime().ToString("dd.MM.yyyy HH:mm")})";
				}
				return _version;
			}
		}
		public static DateTime CompileTime { get; set; }

		private static Thickness? _safeAreaInsets = null;
		public static Thickness SafeAreaInsets
		{
			get
			{
				if (_safeAreaInsets == null)
				{
					// Queried once from the platform service; if Get yields null, an empty
					// Thickness is cached and every inset is zero.
					_safeAreaInsets = DependencyService.Get<ISafeAreaService>()?.GetSafeAreaInsets() ?? new Thickness();
				}
				return (Thickness)_safeAreaInsets;
			}
		}

		/// <summary>
		/// The offset applies only in debug mode and when non-zero; for example, a one-hour offset
		/// at 10:00 makes this return 11:00.
		/// </summary>
		public static DateTime DateTimeNow => IsDebugMode && TimeOffset != TimeSpan.Zero ?  DateTime.Now.Add(TimeOffset) : DateTime.Now;

		public static DateTime DateTimeUTCNow => IsDebugMode && TimeOffset != TimeSpan.Zero ? DateTime.UtcNow.Add(TimeOffset) : DateTime.UtcNow;

		/// <summary>
		/// Today is derived from the shifted now, so an offset can move the date: 23:30 plus one
		/// hour gives the next day.
		/// </summary>
		public static DateTime DateTimeToday => IsDebugMode && TimeOffset != TimeSpan.Zero ? DateTimeNow.Date  : DateTime.Today;

		public static DateTime DateTimeUTCToday => IsDebugMode && TimeOffset != TimeSpan.Zero ? DateTimeUTCNow.Date : DateTime.UtcNow.Date;

		public static ReleaseModes ReleaseMode { get; set; } = ReleaseModes.QA;

		#region GlobalUserSettings
		public static DateTime? LastSyncTimeUTC
		{
			get
			{
				// Round-trip parsing in invariant culture matches the "o" format the setter writes
				// and keeps the UTC kind; missing or unparsable text yields null.
				if (DateTime.TryParse(DBContext.Instance.UserSettings["LastSyncTimeUTC"], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var result))
					return result;

				return null;

			}
			// Assigning null stores null rather than removing the key.
			set => DBContext.Instance.UserSettings["LastSyncTimeUTC"] = value?.ToString("o", CultureInfo.InvariantCulture);
		}

        public static bool IsPrintRequestJson { get; set; } = false;

        public static BaseLogger Logger { get; set; } = new DebugConsoleLogger();

        public static TimeSpan LoginTimeout { get; set; } = TimeSpan.FromSeconds(45);

        /// <summary>
        /// Starts with the QA server; InitProd replaces the address for production builds.
        /// </summary>
        public static Backend MRBackend { get; } = new Backend
        {
            ServerAddress = "https://test-backend.example/"
        };
		#endregion GlobalUserSettings

		public static bool IsForceOffline
		{
			get => DBContext.Instance.AppSettings["IsForceOffline"] == bool.TrueString;
			set
			{
				DBContext.Instance.AppSettings["IsForceOffline"] = value.ToString();
				// After saving, a connectivity change is broadcast: forced offline reports
				// local-only access with no profiles, otherwise the current platform state is
				// resent.
				if(IsForceOffline)
					MessagingEvents.ConnectivityChanged.Send(new object(), new ConnectivityChangedEventArgs(NetworkAccess.Local, Array.Empty<ConnectionProfile>()));
				else
					MessagingEvents.ConnectivityChanged.Send(new object(), new ConnectivityChangedEventArgs(Connectivity.NetworkAccess, Connectivity.ConnectionProfiles));
			}
		}

		public static TimeSpan TimeOffset
		{
			get
			{
				// Outside debug mode any stored offset is ignored.
				if (!IsDebugMode)
					return TimeSpan.Zero;

				var value = DBContext.Instance.AppSettings["TimeOffset"];
				if (value == null)
					return TimeSpan.Zero;

				// Stored as a tick count; text that is not a valid long makes long.Parse throw.
				return TimeSpan.FromTicks(long.Parse(value));
			}
			set => DBContext.Instance.AppSettings["TimeOffset"] = value.Ticks.ToString();
		}

		public static Installation Installation
		{
			get
			{
				// When the key is missing, an empty entry is inserted and null returned, so the
				// next read finds the key and hands empty text to the deserializer.
				if(DBContext.Instance.AppSettings.Collection.Exists(x => x.Key == "pushinstallation"))
					return JsonConvert.DeserializeObject<Installation>(DBContext.Instance.AppSettings["pushinstallation"]);

				DBContext.Instance.AppSettings.Collection.Insert(new LocalDB.LiteDB.Setting("pushinstallation", ""));
				return null;
				
			}
			// Serialized as JSON under the same key the getter checks.
			set => DBContext.Instance.AppSettings["pushinstallation"] = JsonConvert.SerializeObject(value);
		}

        /// <summary>
        /// Zeigt an, ob der Nutzer am Server für Onlinebenachrichtigungen 
        /// angemeldet ist.
        /// </summary>
		public static bool IsRegisteredForPushes
		{
			get => DBContext.Instance.AppSettings["IsRegisteredForPushes"] == bool.TrueString;
			set => DBContext.Instance.AppSettings["IsRegisteredForPushes"] = value.ToString();
		}

		/// <summary>
		/// Must stay declared above the font size properties, because static initializers run in
		/// textual order and those read from this dictionary.
		/// </summary>
		public static readonly ResourceDictionary Resources = new AppToolsV3.Resources.Xaml.Resources();

		public static double TitleFontSize { get; } = (double)Resources["Title"];
		public static double LargeFontSize { get; } = (double)Resources["Large"];
		public static double StandardFontSize { get; } = (double)Resources["Standard"];
		public static double MediumFontSize { get; } = (double)Resources["Medium"];
		public static double SmallFontSize { get; } = (double)Resources["Small"];

		public static double LineHeight_1 { get; } = 21.1;
		public static double LineHeight_2 { get; } = 41.1;
		/// <summary>
		/// A fixed culture, independent of the device culture, for formatting and parsing numbers.
		/// </summary>
		public static CultureInfo CultureInfo { get; } = CultureInfo.GetCultureInfo("de-DE");
		public static NumberFormatInfo NumberFormatInfo { get; } = CultureInfo.NumberFormat;


		public static readonly string AssemblyName = typeof(StaticValues).Assembly.GetName().Name;
		public static string AppDataPath { get; } = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

		/// <summary>
		/// Pixels divided by density give device-independent units, measured once at type
		/// initialization; for example, 1080 pixels at density 3 gives 360.
		/// </summary>
		public static double ScreenWidth { get; } = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;

		public static double ScreenHeight { get; } = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density;


		/// <summary>
		/// QA is the default release mode; Initialize switches to Prod.
		/// </summary>
		public enum ReleaseModes
		{
			QA,
			Prod
		}
	}
}
