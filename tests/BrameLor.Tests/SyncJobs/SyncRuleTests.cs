/*
 * Calls the sync's controllers directly in this process against the test server shared through
 * Phone.ServerState, then checks what they stored. Only forecasts that aren't current are fetched
 * again. Two overlapping sync calls share one run. Pushed ad clicks move from the device to the
 * server, except for an ad the server doesn't know. Ad pictures are downloaded and stored, and
 * colour schemes keep the server's colours. Each test seeds the shared database and removes its
 * entries in finally, and the LocalDB collection keeps it from running at the same time as other
 * tests on that database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrameLor.Sync.Api;
using BrameLor.Sync.Api.Controller;
using BrameLor.Sync.Controller;
using BrameLor.Tests.Sync;
using BrameLor.Tests.ToolkitApi;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;

namespace BrameLor.Tests.SyncJobs
{
    /// <summary>The sync's parts (BrameLor.Sync) in this process, against the in-process server stand-in.</summary>
    [Collection("LocalDB")]
    public class SyncRuleTests : IClassFixture<ToolkitBackend>
    {
        /// <summary>
        /// Id of an ad in the server's data, used to read its click count.
        /// </summary>
        static readonly Guid Landtechnik = Guid.Parse("6f1c2a4e-3b7d-4c8e-9a10-1b2c3d4e5f60");

        [Fact]
        public async Task Only_places_whose_forecast_is_not_current_are_fetched_again()
        {
            // Berlin's run is due in an hour (current), Hamburg's was due six hours ago.
            WeatherDataDBController.AddWeatherData(Forecast.Data(102, DateTime.UtcNow.AddHours(1)));
            // Six hours past the next run is more than the 5-hour limit for a current forecast, so
            // 103 must be fetched again while 102, due in an hour, is left alone.
            WeatherDataDBController.AddWeatherData(Forecast.Data(103, DateTime.UtcNow.AddHours(-6)));
            try
            {
                Assert.Equal(SyncController.SyncResult.Successful, await new LocationsController().UpdateAllLocationData());

                // 102 still carries the Forecast name Teststadt, which shows it was not fetched;
                // 103 now has the server's name, Hamburg.
                Assert.Equal("Teststadt", WeatherDataDBController.GetWeatherDataById(102).City.Name);
                var hamburg = WeatherDataDBController.GetWeatherDataById(103);
                Assert.Equal("Hamburg", hamburg.City.Name);
                // The fetched run's next time lies less than five hours back, unlike the seeded
                // value of six hours back.
                Assert.True(hamburg.Run.Next > DateTime.UtcNow.AddHours(-5));
            }
            finally
            {
                WeatherDataDBController.DeleteWeatherData(WeatherDataDBController.GetWeatherDataById(102));
                WeatherDataDBController.DeleteWeatherData(WeatherDataDBController.GetWeatherDataById(103));
            }
        }

        [Fact]
        public async Task A_sync_asked_for_while_one_runs_is_that_same_run()
        {
            // Bozen's run was due six hours ago: one run fetches it once.
            WeatherDataDBController.AddWeatherData(Forecast.Data(205, DateTime.UtcNow.AddHours(-6)));
            try
            {
                // Both calls are made before either is awaited, so the second starts while the
                // first is still running.
                var first = SyncController.Instance.SyncAsync();
                var second = SyncController.Instance.SyncAsync();

                Assert.Equal(SyncController.SyncResult.Successful, await first);
                Assert.Equal(SyncController.SyncResult.Successful, await second);
                var snapshot = Phone.ServerState.Snapshot();
                var requests = (IEnumerable<string>)snapshot.GetType().GetProperty("Anfragen").GetValue(snapshot);
                // Assert.Single with a predicate: exactly one request line ends with the query for
                // id 205, so the second call did not fetch it again.
                Assert.Single(requests, r => r.EndsWith("GET /api/app-api.php?i=205"));
            }
            finally
            {
                WeatherDataDBController.DeleteWeatherData(WeatherDataDBController.GetWeatherDataById(205));
            }
        }

        [Fact]
        public async Task Pushed_clicks_are_added_on_the_server_and_leave_the_device_an_unknown_ad_keeps_its_clicks()
        {
            // GetOrCreateInfo gives the device's click record for an ad id. The known record uses
            // the server's ad; the unknown one uses a new random Guid that the server cannot have.
            var known = new wetter_Werbeanzeigen { ID = Landtechnik }.GetOrCreateInfo();
            known.CountClicks = 2;
            WerbungInfoDBController.Update(known);
            var unknown = new wetter_Werbeanzeigen { ID = Guid.NewGuid() }.GetOrCreateInfo();
            unknown.CountClicks = 1;
            WerbungInfoDBController.Update(unknown);
            var before = Phone.ServerState.Klicks.GetValueOrDefault(Landtechnik);

            try
            {
                // Expected to return false in this setup, where one of the two ads is unknown to
                // the server.
                Assert.False(await new WerbeanzeigenController().PushClicks());

                // The server gains exactly the device's 2 clicks; for example, a count of 5 before
                // gives 7.
                Assert.Equal(before + 2, Phone.ServerState.Klicks[Landtechnik]);
                // The known ad's pushed clicks are reset to 0 on the device, while the unknown ad
                // keeps its single click.
                Assert.Equal(0, WerbungInfoDBController.GetById(known.Id).CountClicks);
                Assert.Equal(1, WerbungInfoDBController.GetById(unknown.Id).CountClicks);
            }
            finally
            {
                // Resets the unknown ad's count so that later tests don't push its leftover click.
                unknown.CountClicks = 0;
                WerbungInfoDBController.Update(unknown);
            }
        }

        [Fact]
        public async Task The_ads_pictures_are_downloaded_into_the_picture_store()
        {
            // Ads are loaded and stored first; the pictures are fetched for them afterwards.
            Assert.True(await new WerbeanzeigenController().LoadWerbeanzeigenAsync());
            await new WerbeanzeigenBilderController().LoadPictures();

            var ad = WerbeanzeigenDBController.GetAll().Single(a => a.ID == Landtechnik);
            Assert.True(ad.AllImagesDownloaded());
            // Decodes the stored picture bytes with SkiaSharp; the using statement disposes the
            // native bitmap.
            using var picture = SKBitmap.Decode(ad.ReadBild());
            // The decoded size must match the picture's known size, 1080 × 360.
            Assert.Equal((1080, 360), (picture.Width, picture.Height));
        }

        [Fact]
        public async Task Colour_schemes_are_stored_with_the_server_colours()
        {
            Assert.True(await new SpruchFarbschemaController().LoadSpruchFarbschemasAsync());

            var scheme = SpruchFarbschemaDBController.GetSpruchFarbschema(2);
            // Color.FromHex turns both hex strings into colours, so the stored colours are
            // compared by value.
            Assert.Equal((Color.FromHex("#2E5E1E"), Color.FromHex("#1B3A12")), (scheme.LogoColor, scheme.TextColor));
        }
    }
}
