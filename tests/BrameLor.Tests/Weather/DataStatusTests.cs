using System.Collections.Generic;
using System.Linq;
using Xunit;
using static BrameLor.Tests.Weather.StoredPlace;

namespace BrameLor.Tests.Weather
{
    /// <summary>
    /// The weather screen's data status. The stored forecast ages through the debug page's time shift (menu, seven
    /// taps on the logo), which the device keeps for the next start.
    /// </summary>
    public class DataStatusTests : IClassFixture<StoredPlace>
    {
        readonly StoredPlace place;

        public DataStatusTests(StoredPlace place) => this.place = place;

        /// <summary>The device of the stored place with the app's clock shifted; returns its data folder.</summary>
        string ShiftTime(string offset)
        {
            using var phone = place.Start();
            phone.Do("tap " + ButtonBelow(phone, "[BtnMenu]"));
            phone.TapQuickly("logo_brameLor", 7);
            ShowUntil(phone, s => s.Contains("[EntryDateTimeOffset]"));
            phone.Do($"type {phone.Find("[EntryDateTimeOffset]")} {offset}");
            return phone.DataFolder;
        }

        [Fact]
        public void Stale_data_shows_the_status_circle_whose_flyout_leads_to_the_error_report()
        {
            // 20 hours on, the forecast run is due more than 12 hours ago.
            using var phone = new Phone(ShiftTime("20h"));
            ShowUntil(phone, s => s.Contains("NoInternetCircle"));
            phone.Do("tap " + ButtonBelow(phone, "NoInternetCircle"));
            Assert.Contains("VERALTET", ShowUntil(phone, s => s.Contains("DatenVeraltetViewFlyout")));

            phone.Do("tap " + ButtonBelow(phone, "Das Problem besteht weiterhin?"));
            Assert.Contains("FEHLERDATEN ÜBERMITTELN", ShowUntil(phone, s => s.Contains("FehlerdatenSendenView")));
        }

        [Fact]
        public void No_data_offline_shows_the_no_internet_banner_and_online_the_loading_then_the_failed_banner()
        {
            // Two days on, the stored forecast counts as none, and a new download is as old.
            using var phone = new Phone(ShiftTime("2d"), new Dictionary<string, string> { ["STANDIN_OFFLINE"] = "1" });
            ShowUntil(phone, s => s.Contains("NoInternetBanner"));
            phone.Do("tap " + ButtonBelow(phone, "NoInternetBanner"));
            Assert.Contains("BITTE VERBINDE DICH", ShowUntil(phone, s => s.Contains("KeinInternetViewFlyout")));
            phone.Do("back");

            phone.Do("offline off");
            Assert.Contains("LoadingCircle", ShowUntil(phone, s => s.Contains("LoadingCircle")));
            Assert.Contains("LoadingFailedBanner", ShowUntil(phone, s => s.Contains("LoadingFailedBanner")));
        }
    }
}
