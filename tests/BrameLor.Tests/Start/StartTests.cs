/*
 * Starts a fresh Phone, which shows the intro's welcome view at page 1 of 4, and checks that
 * tapping the button under the start label moves the intro to page 2.
 */
using Xunit;

namespace BrameLor.Tests.Start
{
    public class StartTests
    {
        [Fact]
        public void FreshDeviceShowsTheIntroAndItsButtonMovesOn()
        {
            using var phone = new Phone();
            var shown = phone.ShowUntil("position 1/4");
            Assert.Contains("WelcomeView", shown);
            Assert.Contains("position 1/4", shown);

            // The button lies over its label.
            phone.Do("tap " + (phone.Find("L O S  G E H T ' S") + 1));
            Assert.Contains("position 2/4", phone.ShowUntil("position 2/4"));
        }
    }
}
