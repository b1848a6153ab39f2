/*
 * Keeps the last app version whose update steps ran in the UserSettings store and compares it with
 * the installed version on start. When they differ, it calls Update with the stored version and,
 * on success, stores the installed version. Failures are logged and rethrown.
 */
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Logging;
using System;

namespace BrameLor.Models.Helpers
{
    public static class UpdateHelper
    {
        static readonly Logger _logger = new Logger();

        static Version LastUpdatedVersion
        {
            get
            {
                string lastUpdatedVersionStr = DBContext.Instance.UserSettings["LastUpdatedVersion"];

                // A missing or unparseable setting is replaced by the installed version, so on a
                // first run UpdateIfNecessary finds both versions equal and runs no update.
                if (lastUpdatedVersionStr == null)
                {
                    return SetToCurrentVersion();
                }
                else
                {
                    if (Version.TryParse(lastUpdatedVersionStr, out Version version) == false)
                        return SetToCurrentVersion();
                    else
                        return version;
                }
            }
            set
            {
                DBContext.Instance.UserSettings["LastUpdatedVersion"] = value.ToString();
            }
        }

        /// <summary>
        /// Wird beim Start der App aufgerufen.
        /// </summary>
        public static void UpdateIfNecessary()
        {
            Version currentAppInfoVersion = Xamarin.Essentials.AppInfo.Version;
            Version previousVersion = LastUpdatedVersion;

            // The == operator on Version compares values, so two separately created equal versions
            // match.
            if (currentAppInfoVersion == previousVersion)
            {
                _logger.Debug("Version aktuell");
                return;
            }

            try
            {
                Update(previousVersion);
            }
            catch (Exception e)
            {
                // LastUpdatedVersion is read again here, so the log shows what was stored when the
                // failure happened, which can differ from previousVersion.
                _logger.Fatal("Update fehlgeschlagen", e, new object[]
                {
                    "Vorherige Version", previousVersion,
                    "Aktuelle Version", currentAppInfoVersion,
                    "Letzte erfolgreich geupdatete Version", LastUpdatedVersion,
                });

                throw;
            }

            _logger.Debug($"Update auf {currentAppInfoVersion} abgeschlossen");
            LastUpdatedVersion = currentAppInfoVersion;
        }

        static void Update(Version previousVersion)
        {
            void UpdateTo(Version version, Action updateMethod)
            {
                // A step runs only when its target is newer than previousVersion, and each
                // finished step stores its own version, so progress is kept if a later step fails.
                if (previousVersion >= version)
                    return;

                _logger.Debug("Starte Update auf " + version);
                updateMethod();
                _logger.Debug("Update auf " + version + " erfolgreich");

                LastUpdatedVersion = version;
            }
        }

        static Version SetToCurrentVersion()
        {
            Version version = Xamarin.Essentials.AppInfo.Version;
            LastUpdatedVersion = version;

            return version;
        }
    }
}
