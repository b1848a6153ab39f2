/*
 * Checks that WeatherDataDBController's writes reach the shared database and raise the matching
 * sync events. An add raises the added event with the data, an update raises the updated event
 * with a one-item list, and deleting the city raises the removed event with its id. An update or
 * delete for an id that isn't stored returns false and raises nothing. Each test subscribes under
 * its own owner object and unsubscribes in finally, so its handlers don't outlive it on these
 * static events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrameLor.Sync.Controller;
using BrameLor.Sync.Models.Dto;
using Xunit;
using static BrameLor.Sync.Models.SyncMessageEvents;

namespace BrameLor.Tests.Sync
{
    [Collection("LocalDB")]
    public class WeatherDataDBControllerTests
    {
        [Fact]
        public void Add_update_and_delete_are_stored_and_announced()
        {
            // The owner is the key that Unsubscribe uses later; a fresh object keeps this test's
            // handlers apart from any other subscribers.
            var owner = new object();
            WeatherDataDto added = null;
            List<WeatherDataDto> updated = null;
            int removed = 0;
            WeatherDataAddedEvent.Subscribe(owner, d => added = d);
            // ToList copies the event's items, so the captured list does not depend on the
            // sequence being enumerated again later.
            WeatherDataUpdatedEvent.Subscribe(owner, d => updated = d.ToList());
            WeatherDataRemovedEvent.Subscribe(owner, id => removed = id);
            try
            {
                var data = Forecast.Data(4242, DateTime.UtcNow);

                WeatherDataDBController.AddWeatherData(data);
                Assert.Equal(4242, added?.Id);
                Assert.Equal("Teststadt", WeatherDataDBController.GetWeatherDataById(4242).DisplayName);

                data.DisplayName = "Umbenannt";
                Assert.True(WeatherDataDBController.UpdateWeatherData(data));
                Assert.Equal(4242, Assert.Single(updated).Id);
                // Looks the forecast up by display name and postcode; Forecast always gives
                // postcode 80331, so the renamed entry must be found under its new name.
                Assert.Equal("Umbenannt", WeatherDataDBController.GetWeatherData("Umbenannt", "80331")?.DisplayName);

                // DeleteCity takes the city rather than the data, and the removed event reports
                // the city's id, 4242.
                Assert.True(WeatherDataDBController.DeleteCity(data.City));
                Assert.Equal(4242, removed);
                Assert.Null(WeatherDataDBController.GetWeatherDataById(4242));
            }
            finally
            {
                WeatherDataAddedEvent.Unsubscribe(owner);
                WeatherDataUpdatedEvent.Unsubscribe(owner);
                WeatherDataRemovedEvent.Unsubscribe(owner);
            }
        }

        [Fact]
        public void Updating_or_deleting_what_is_not_stored_announces_nothing()
        {
            var owner = new object();
            var announced = false;
            WeatherDataUpdatedEvent.Subscribe(owner, _ => announced = true);
            WeatherDataRemovedEvent.Subscribe(owner, _ => announced = true);
            try
            {
                var data = Forecast.Data(4343, DateTime.UtcNow);

                // Id 4343 was never added, so both calls find nothing and must return false.
                Assert.False(WeatherDataDBController.UpdateWeatherData(data));
                Assert.False(WeatherDataDBController.DeleteWeatherData(data));
                Assert.False(announced);
            }
            finally
            {
                WeatherDataUpdatedEvent.Unsubscribe(owner);
                WeatherDataRemovedEvent.Unsubscribe(owner);
            }
        }
    }
}
