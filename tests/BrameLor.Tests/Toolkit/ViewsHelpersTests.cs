/*
 * Groups three small toolkit tests: MessageEvent delivery and unsubscribing, DoubleToIntConverter
 * rounding under a German culture, and CombinedLogger filtering and formatting. Each test builds
 * its own objects. Only the converter test changes shared state, the current culture, and it
 * restores it in finally.
 */
using System.Collections.Generic;
using System.Globalization;
using AppToolsV3.Commanding;
using AppToolsV3.Logging;
using AppToolsV3.Models.Converters.Json;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Xunit;

namespace BrameLor.Tests.Toolkit
{
    public class ViewsMessageEventTests
    {
        [Fact]
        public void Subscribers_get_each_send_until_they_unsubscribe_even_from_inside_their_callback()
        {
            var weatherDataRemoved = new MessageEvent<object, int>("WeatherDataRemovedEvent");
            var ids = new List<int>();
            var plainCalls = 0;
            var once = new object();
            var onceCalls = 0;

            var listener = new object();
            // One subscriber object registers two callbacks, one taking the sent int and one
            // taking nothing.
            weatherDataRemoved.Subscribe(listener, id => ids.Add(id));
            weatherDataRemoved.Subscribe(listener, () => plainCalls++);
            // This callback unsubscribes its own subscriber while a send is running. The
            // assertions below require that it runs only once and that the other callbacks still
            // run on later sends.
            weatherDataRemoved.Subscribe(once, () =>
            {
                weatherDataRemoved.Unsubscribe(once);
                onceCalls++;
            });

            weatherDataRemoved.Send(new object(), 7);
            weatherDataRemoved.Send(new object(), 8);
            // Unsubscribing the listener removes both of its callbacks, so the send of 9 reaches
            // neither. The assertions expect ids 7 and 8 and two plain calls.
            weatherDataRemoved.Unsubscribe(listener);
            weatherDataRemoved.Send(new object(), 9);

            Assert.Equal(new[] { 7, 8 }, ids);
            Assert.Equal(2, plainCalls);
            Assert.Equal(1, onceCalls);
        }
    }

    public class ViewsDoubleToIntConverterTests
    {
        class Place
        {
            [JsonConverter(typeof(DoubleToIntConverter))]
            public int Elevation { get; set; }
        }

        [Fact]
        public void Decimal_text_rounds_the_same_under_the_apps_german_culture()
        {
            var culture = CultureInfo.CurrentCulture;
            // Under de-DE the comma is the decimal separator, so parsing "7.6" with the current
            // culture would not give 7.6. The converter must still yield 8.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // 7.6 rounds up to 8 whether it comes as a JSON string or a JSON number. A
                // whole-number string passes through as 42.
                Assert.Equal(8, JsonConvert.DeserializeObject<Place>("{\"Elevation\":\"7.6\"}").Elevation);
                Assert.Equal(8, JsonConvert.DeserializeObject<Place>("{\"Elevation\":7.6}").Elevation);
                Assert.Equal(42, JsonConvert.DeserializeObject<Place>("{\"Elevation\":\"42\"}").Elevation);
                // Text that is not a number throws FormatException instead of yielding a value.
                Assert.Throws<System.FormatException>(() => JsonConvert.DeserializeObject<Place>("{\"Elevation\":\"hoch\"}"));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }

    public class ViewsLoggingTests
    {
        class KeptLogger : BaseLogger
        {
            public readonly List<string> Messages = new List<string>();
            /// <summary>
            /// Set to All so every entry that gets this far is kept, and only the CombinedLogger's
            /// own level filters.
            /// </summary>
            public KeptLogger() => LogLevel = LogLevel.All;
            protected override void DebugInternal(string message, System.Exception ex, IDictionary<string, string> properties) => Messages.Add(message);
            protected override void InfoInternal(string message, System.Exception ex, IDictionary<string, string> properties) => Messages.Add(message);
            protected override void WarnInternal(string message, System.Exception ex, IDictionary<string, string> properties) => Messages.Add(message);
            protected override void ErrorInternal(string message, System.Exception ex, IDictionary<string, string> properties) => Messages.Add(message);
            protected override void FatalInternal(string message, System.Exception ex, IDictionary<string, string> properties) => Messages.Add(message);
        }

        [Fact]
        public void Combined_logger_passes_each_entry_on_with_only_the_callers_line()
        {
            var kept = new KeptLogger();
            // Info drops the Debug call below before it reaches the wrapped logger.
            var combined = new CombinedLogger(kept) { LogLevel = LogLevel.Info };

            combined.Debug("ausgefiltert");
            combined.Warn("GetLocationAsync fehlgeschlagen", null, "Grund", "Timeout");

            // Warn receives the extra arguments "Grund" and "Timeout". The kept message must be
            // only a run of digits, a colon and the text, so those arguments do not appear in it.
            Assert.Matches(new Regex(@"^\d+: GetLocationAsync fehlgeschlagen$"), Assert.Single(kept.Messages));
        }
    }
}
