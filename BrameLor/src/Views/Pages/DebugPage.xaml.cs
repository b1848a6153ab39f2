/*
 * A debug settings page that mirrors global flags in AppToolsV3.StaticValues (request JSON
 * printing, forced offline mode, a simulated time offset) into controls and writes user changes
 * straight back to them. It also lists each stored weather dataset with its run time and last
 * update time. The offset is shown by ToInputString as text like "1d 2h 30m", and typed text is
 * turned back into a TimeSpan by TryParse, which hands each space-separated token to TryParsePart.
 * The static ActivateDebug and DeactivateDebug switch the log level and logger set, and
 * ActivateDebug also opens this page.
 */
using AppToolsV3.Helpers;
using AppToolsV3.Logging;
using BrameLor.Sync.Controller;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace BrameLor.Views.Pages
{
    [SuppressMessage("ReSharper", "RedundantExtendsListEntry")]
    [SuppressMessage("ReSharper", "PossibleInterfaceMemberAmbiguity")]
    [SuppressMessage("ReSharper", "EmptyNamespace")]
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class DebugPage
    {
        private static readonly Logger _logger = new();
        /// <summary>
        /// _isClosing keeps a second button tap from popping the page again. _isInitialized lets
        /// the offline switch handler ignore the value set during construction.
        /// </summary>
        private bool _isClosing, _isInitialized;

        public DebugPage()
        {
            _logger.Info("Seite geöffnet", (Exception)null, new[] {"Seite", nameof(DebugPage), "Username", AppToolsV3.Api.SessionHelper.Username});
            InitializeComponent();
            // ActivateDebug sets IsDebugMode before it builds any new page, so a DebugPage it
            // pushes does not enter this branch again.
            if (!AppToolsV3.StaticValues.IsDebugMode)
            {
                ActivateDebug(false);
            }
            SwitchPrintRequestJson.IsToggled = AppToolsV3.StaticValues.IsPrintRequestJson;
            SwitchOfflineMode.IsToggled = AppToolsV3.StaticValues.IsForceOffline;
            // Example: an offset of 1 day, 2 hours and 30 minutes shows as "1d 2h 30m".
            EntryDateTimeOffset.Text = ToInputString(AppToolsV3.StaticValues.TimeOffset);
            UpdateLblTimeOffsetResult();
            LblDatenAlter.Text = GetDatenAlterText();

            _isInitialized = true;
        }

        private string GetDatenAlterText()
        {
            var data = WeatherDataDBController.GetAllWeatherData();
            var text = new StringBuilder();
            foreach (var weatherDataDto in data.OrderBy(x => x.DisplayName))
            {
                // Each entry is three lines. AppendLine adds one more line break, which leaves a
                // blank line between datasets.
                var t = $"{weatherDataDto.DisplayName}\n" +
                        $"Daten: {weatherDataDto.Run.Current:dd.MM.yyyy HH}-Uhr-Paket\n" +
                        $"Aktualisiert: {weatherDataDto.LastUpdateTime.ToLocalTime():dd.MM.yyyy HH:mm} Uhr\n";
                text.AppendLine(t);
            }

            // Removes the trailing line breaks left after the last entry.
            return text.ToString().TrimEnd('\n');
        }

        private static string ToInputString(TimeSpan offset)
        {
            // A zero offset gives an empty entry, and the TextChanged handler maps blank text back
            // to zero, so the two agree.
            if (offset == TimeSpan.Zero)
            {
                return "";
            }

            var result = new StringBuilder();

            // Each component keeps its sign, so minus 90 minutes shows as "-1h -30m". Milliseconds
            // are not written.
            if (offset.Days != 0)
            {
                result.Append(offset.Days.ToString(AppToolsV3.StaticValues.NumberFormatInfo));
                result.Append('d');
                result.Append(' ');
            }
            if (offset.Hours != 0)
            {
                result.Append(offset.Hours.ToString(AppToolsV3.StaticValues.NumberFormatInfo));
                result.Append('h');
                result.Append(' ');
            }
            if (offset.Minutes != 0)
            {
                result.Append(offset.Minutes.ToString(AppToolsV3.StaticValues.NumberFormatInfo));
                result.Append('m');
                result.Append(' ');
            }
            if (offset.Seconds != 0)
            {
                result.Append(offset.Seconds.ToString(AppToolsV3.StaticValues.NumberFormatInfo));
                result.Append('s');
                result.Append(' ');
            }

            // Drops the space left after the last unit.
            return result.ToString().TrimEnd();
        }

        /// <summary>
        /// With isCallFromInit true, only the flag, log level and loggers change and no UI is
        /// touched.
        /// </summary>
        public static void ActivateDebug(bool isCallFromInit = false)
        {
            AppToolsV3.StaticValues.IsDebugMode = true;
            Logger.DefaultLogLevel = LogLevel.Info;
            AppToolsV3.StaticValues.Logger = new CombinedLogger(new DebugConsoleLogger(),
                                                                new NetworkLogger(),
                                                                new AppCenterLogger());

            if (isCallFromInit)
            {
                return;
            }

            // The new page's constructor sees IsDebugMode already true.
            if (Application.Current.MainPage is NavigationPage np)
            {
                _ = np.PushAsync(new DebugPage());
            }
            else
            {
                _ = PageHelper.GetCurrentlyActivePage().DisplayAlert("Debug Modus aktiv", "Du hast den Debugmodus aktiviert.", "Ok");
            }
        }

        public static void DeactivateDebug()
        {
            AppToolsV3.StaticValues.IsDebugMode = false;
            // Outside debug mode only Warn and above are logged, to the AppCenter logger alone.
            Logger.DefaultLogLevel = LogLevel.Warn;
            AppToolsV3.StaticValues.Logger = new CombinedLogger(new AppCenterLogger());
        }

        private void BtnDeactivate_Clicked(object sender, EventArgs e)
        {
            if (_isClosing == true)
            {
                return;
            }

            _isClosing = true;

            DeactivateDebug();
            // Turning the switch off fires its Toggled handler, which writes false into
            // IsPrintRequestJson.
            void DeativateAll() => SwitchPrintRequestJson.IsToggled =  false;
            DeativateAll();

            // The returned task is not awaited, so the handler returns before the page is gone.
            Navigation.PopAsync();
        }

        private void IconButtonClose_Clicked(object sender, EventArgs e)
        {
            if (_isClosing == true)
            {
                return;
            }

            _isClosing = true;
            Navigation.PopAsync();
        }

        private void SwitchPrintRequestJson_Toggled(object sender, ToggledEventArgs e)
        {
            AppToolsV3.StaticValues.IsPrintRequestJson = e.Value;
        }

        private void SwitchOfflineMode_Toggled(object sender, ToggledEventArgs e)
        {
            // Without this check, setting the switch in the constructor would write the value back
            // to the static flag before setup ends.
            if (!_isInitialized)
            {
                return;
            }

            AppToolsV3.StaticValues.IsForceOffline = e.Value;
        }

        private void EntryDateTimeOffset_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                AppToolsV3.StaticValues.TimeOffset = TimeSpan.Zero;
                UpdateLblTimeOffsetResult();
                return;
            }
            // The bool result is ignored. On a bad token the out value holds the sum of the tokens
            // parsed before it, so "1d 2x" applies one day.
            TryParse(e.NewTextValue, out var offset);
            AppToolsV3.StaticValues.TimeOffset = offset;
            UpdateLblTimeOffsetResult();
        }

        private void UpdateLblTimeOffsetResult()
        {
            // Called after every offset change, so the labels show the current time values from
            // StaticValues.
            LblTimeOffsetResult.Text = AppToolsV3.StaticValues.DateTimeNow.ToString("dd.MM.yyyy HH:mm:ss");
            LblTimeOffsetUTCResult.Text = AppToolsV3.StaticValues.DateTimeUTCNow.ToString("dd.MM.yyyy HH:mm:ss");
            LblTimeOffsetTodayResult.Text = AppToolsV3.StaticValues.DateTimeToday.ToString("dd.MM.yyyy");
        }

        private enum PartType
        {
            Day, Hour, Minute, Second
        }

        private static bool TryParse(string newTextValue, out TimeSpan offset)
        {
            offset = TimeSpan.Zero;

            try
            {
                // Repeated spaces give empty tokens, which the loop below skips.
                var parts = newTextValue.Split(' ');
                if (parts.Length == 0)
                {
                    return false;
                }

                foreach (var part in parts)
                {
                    if (part.Length == 0)
                    {
                        continue;
                    }

                    if (!TryParsePart(part, out var partOffset))
                    {
                        return false;
                    }

                    // Tokens add up, so "1h 1h" gives two hours and "1d -2h" gives 22 hours.
                    offset = offset.Add(partOffset);
                }

                return true;
            }
            catch
            {
                // Catches, for example, the OverflowException from TimeSpan arithmetic on huge
                // values, so the caller just gets false.
                return false;
            }
        }

        internal static bool TryParsePart(string part, out TimeSpan partOffset)
        {
            partOffset = TimeSpan.Zero;

            // The last character is the unit and is case-sensitive, so "1H" is rejected. An empty
            // token would throw here, but TryParse never passes one.
            var letter = part.Last();
            var partType = letter switch
                         {
                             'd' => PartType.Day,
                             'h' => PartType.Hour,
                             'm' => PartType.Minute,
                             's' => PartType.Second,
                             _ => (PartType?)null
                         };

            if (partType is null)
            {
                return false;
            }

            // The number before the unit may be fractional or signed, so "1.5h" gives 90 minutes
            // when the format uses a period as decimal separator. A lone "h" fails here because
            // the number is empty.
            if (!double.TryParse(part.Substring(0, part.Length - 1),
                                 System.Globalization.NumberStyles.Float,
                                 AppToolsV3.StaticValues.NumberFormatInfo,
                                 out var value))
            {
                return false;
            }

            switch (partType)
            {
                case PartType.Day:
                    // FromDays and the other factories throw on values out of TimeSpan range.
                    // Inside TryParse that is caught, but a direct caller of this internal method
                    // gets the exception.
                    partOffset = partOffset.Add(TimeSpan.FromDays(value));
                    break;
                case PartType.Hour:
                    partOffset = partOffset.Add(TimeSpan.FromHours(value));
                    break;
                case PartType.Minute:
                    partOffset = partOffset.Add(TimeSpan.FromMinutes(value));
                    break;
                case PartType.Second:
                    partOffset = partOffset.Add(TimeSpan.FromSeconds(value));
                    break;
            }

            return true;
        }
    }
}
