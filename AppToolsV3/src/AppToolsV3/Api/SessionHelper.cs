/*
 * Keeps session state. The token lives in SSTOK through the statically imported Get/Set helpers,
 * while Username, LoginValid and LastSession are stored as strings in the DBContext app settings.
 * LoggedIn exists only in memory. Setting LoginValid to true publishes LoginEvent, and LogOut
 * clears the token and both flags and then publishes LogoutEvent. GetUserData caches server user
 * data that carries an ID, GetAccessToken copies the token from it into SSTOK, and
 * ValidateUserData checks the cached data's roles and membership.
 */
using System;
using System.Globalization;
using DATEN;
using System.Threading.Tasks;
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Logging;
using static AppToolsV3.Helpers.SecureStorageHelper;
using System.Net.Http;
using AppToolsV3.Models;
using static AppToolsV3.Models.MessagingEvents;
using AppToolsV3.Services;
using AppToolsV3.Helpers;
using static AppToolsV3.LocalDB.LiteDB.DBContext;
using AppToolsV3.Data.LocalDB.LiteDB;

namespace AppToolsV3.Api
{
	public sealed class SessionHelper
	{
		#region Fields
		public const string SSTOK_Key = "ss-tok";

		private readonly BaseService _controller;

		private static readonly Logger _logger = new Logger();
		private static readonly EventTrackerHelper EventTrackerHelper = new EventTrackerHelper(_logger);
		/// <summary>
		/// Read once, when the type is first used, so every setting below goes through this one
		/// Settings instance.
		/// </summary>
		private static Settings AppSettings { get; } = DBContext.Instance.AppSettings;
		#endregion

		#region Properties
		public bool LoggedIn { get; private set; }

		public static string SSTOK
		{
			get => Get("SSTOK");
			set => Set("SSTOK", value);
		}

		public static string Username
		{
			get => AppSettings["Username"];
			set => AppSettings["Username"] = value;
		}

		/// <summary>
		/// Stored as bool.ToString(), i.e. "True" or "False". A missing value does not equal
		/// bool.TrueString and so reads as false. Every assignment of true sends LoginEvent again,
		/// even when the value was already true, while false sends nothing.
		/// </summary>
		public static bool LoginValid
		{
			get => AppSettings["LoginValid"] == bool.TrueString;
			set
			{
				AppSettings["LoginValid"] = value.ToString();

				if (value)
				{
					LoginEvent.Send(new object());
				}
			}
		}

		/// <summary>
		/// Saved in the round-trip "o" format and parsed with RoundtripKind, so the DateTime Kind
		/// survives storage. A missing or unparsable value yields DateTime.MinValue.
		/// </summary>
		public DateTime LastSession
		{
			get
			{
				if (AppSettings["LastSession"] == null)
				{
					return DateTime.MinValue;
				}

				const DateTimeStyles style = DateTimeStyles.RoundtripKind;

				return !DateTime.TryParse(AppSettings["LastSession"], CultureInfo.InvariantCulture, style, out DateTime lastSession)
					   ? DateTime.MinValue
					   : lastSession;
			}
			private set => AppSettings["LastSession"] = value.ToString("o", CultureInfo.InvariantCulture);
		}
		#endregion

		#region Construction
		public SessionHelper(BaseService controller)
		{
			_controller = controller;
		}
		#endregion

		#region Methods

		#region LogIn
		public async Task<LoginResult> LogIn(string username, string password)
		{
			try
			{
				// Clears the old token before the client is rebuilt, so the new client does not
				// send it.
				SSTOK = "";
				_controller.UpdateClient();

				LoginRequest request = new LoginRequest
				{
					Username = username,
					Password = password
				};

				// Sets the login-specific timeout on the shared HTTP client; it is not reset
				// afterwards here.
				_controller.GetHttpClient().Client.Timeout = StaticValues.LoginTimeout;

				throw new NotImplementedException("Cookies invalidieren ist auskommentiert => Braucht Alternative");
			}
			catch (Exception ex)
			{
				_logger.Error(ex);

				return new LoginResult
				{
					ErrorText = "Unerwarteter Fehler"
				};
			}
		}

		/// <summary>
		/// True only when user data with an ID and a non-blank token arrive. GetUserData has
		/// already cached the user data by then, even when the token turns out to be blank.
		/// Exceptions from the request are not caught here.
		/// </summary>
		private async Task<bool> GetAccessToken()
		{
			UserDataWithTokenRequest.UserDataWithToken userData = await GetUserData().ConfigureAwait(false);

			if (userData == null)
			{
				_logger.Debug("Keine Userdaten erhalten");
				return false;
			}

			if (string.IsNullOrWhiteSpace(userData.Token))
			{
				_logger.Debug("Kein Access Token erhalten");
				return false;
			}

			_logger.Debug("Access Token erfolgreich erhalten");

			SSTOK = userData.Token;

			return true;
		}

		/// <summary>
		/// A response without an ID is treated like no response, returns null and is not cached.
		/// </summary>
		private async Task<UserDataWithTokenRequest.UserDataWithToken> GetUserData()
		{
			UserDataWithTokenRequest.UserDataWithToken response = await _controller.Get(new UserDataWithTokenRequest()).ConfigureAwait(false);

			if (response != null)
			{
				// Benutzerdaten im lokalen Adapter vorhalten
				if (response.ID.HasValue)
				{
					DBContext.Instance.UserData().Item = response;
					return response;
				}
			}

			return null;
		}

		/// <summary>
		/// Returning false with errorMessage still null means the user data or roles are missing.
		/// Returning false with a message means the membership text equals "Kein Mitglied",
		/// compared exactly.
		/// </summary>
		private bool ValidateUserData(out string errorMessage)
		{
			errorMessage = null;

			UserCompleteData userData = DBContext.Instance.UserData().Item;

			if (userData == null || userData.Roles == null || userData.Roles.Count == 0)
			{
				_logger.Fatal("Benutzerdaten laden fehlgeschlagen", null, "Benutzername", Username);
				return false;
			}

			if (userData.Mitgliedschaft == "Kein Mitglied")
			{
				errorMessage = "Der Benutzer wurde noch nicht freigeschaltet.";

				_logger.Warn("Benutzer wurde noch nicht freigeschaltet", null, "Benutzername", Username);

				return false;
			}

			return true;
		}

		/// <summary>
		/// IsSuccessful defaults to false, so a result that only sets ErrorText reports failure.
		/// </summary>
		public class LoginResult
		{
			public bool IsSuccessful { get; set; }
			public string ErrorText { get; set; }
		}
		#endregion

		#region LogOut
		/// <summary>
		/// Username is left in the settings, so a later RestoreSessionValues fails only because
		/// LoginValid is now false. Setting LoginValid to false publishes no LoginEvent.
		/// </summary>
		public void LogOut()
		{
			EventTrackerHelper.TrackAppEvent("Logout");

			SSTOK = "";
			LoggedIn = false;
			LoginValid = false;

			LogoutEvent.Send(this);
		}
		#endregion

		#region Other
		/// <summary>
		/// True only when the persisted LoginValid is true, SSTOK is not blank and Username is not
		/// null. On false, LoggedIn keeps its previous value rather than being reset. For example,
		/// LoginValid true with an empty token returns false.
		/// </summary>
		public bool RestoreSessionValues()
		{
			if (!LoginValid)
			{
				return false;
			}

			bool success = !string.IsNullOrWhiteSpace(SSTOK) && Username != null;

			if (success)
			{
				LoggedIn = true;
			}

			return success;
		}
		#endregion

		#endregion
	}
}
