/*
 * Creates the MainPage with a MainPageVm as its binding context, and reads the weather data for
 * the globally selected city when none is passed in.
 */
using BrameLor.Sync.Controller;
using BrameLor.Sync.Models.Dto;
using BrameLor.Views.Pages;

namespace BrameLor.Models.Helpers
{
    public static class MainPageHelper
    {
        public static MainPage CreateMainPage(WeatherDataDto weatherData = null)
        {
            // True exactly when the caller passed no data and it is read from the database below.
            bool isWeatherDataLoaded = weatherData == null;

            if(weatherData == null)
            {
                // GlobalSelectedCityId is read through .Value, so it must be set whenever this
                // path runs.
                weatherData = WeatherDataDBController.GetWeatherDataById(WetStaticValues.GlobalSelectedCityId.Value);
            }

            MainPage mainPage = new MainPage(isWeatherDataLoaded);
            mainPage.BindingContext = new MainPageVm(mainPage, weatherData);

            return mainPage;
        }
    }
}
