/*
 * Puts each input control on a page and types into its inner field through the screen's "type"
 * command. The test then reads the control's reported value on the main thread. Entry lines are
 * found by text in the dump, so with two controls stacked the first and last Entry lines tell them
 * apart.
 */
using AppToolsV3.Views.Controls.Input;
using Xamarin.Forms;
using Xunit;

namespace BrameLor.Tests.Controls
{
    /// <summary>The toolkit's input fields on the stand-in phone: what the user types is the value they report.</summary>
    [Collection("LocalDB")]
    public class InputControlTests
    {
        [Fact]
        public void Number_fields_report_the_typed_numbers()
        {
            DoubleInputControl menge = null;
            IntegerInputControl anzahl = null;
            var phone = ControlScreen.Start(() => new StackLayout
            {
                Children =
                {
                    (menge = new DoubleInputControl { DecimalPlaces = 2, Description = "Menge" }),
                    (anzahl = new IntegerInputControl { MaxValue = 100, Description = "Anzahl" })
                }
            });

            // The first Entry belongs to menge, the first child; "12,5" is entered with a comma
            // and must be reported as 12.5.
            phone.Do("type " + phone.Find("Entry") + " 12,5");
            phone.Do("type " + phone.Find("Entry", last: true) + " 42");

            Assert.Equal(12.5, phone.Read(() => menge.Number));
            Assert.Equal(42, phone.Read(() => anzahl.Number));
        }

        [Fact]
        public void Decimal_field_takes_an_edit_of_the_thousands_it_shows()
        {
            DoubleInputControl menge = null;
            var phone = ControlScreen.Start(() => menge = new DoubleInputControl { DecimalPlaces = 2 });
            phone.Do("type " + phone.Find("Entry") + " 1234,5");
            // Reads back the text the control itself formatted. For a shown text such as
            // "1.234,50", Replace yields "1.234,75" for the edit.
            var shown = phone.Read(() => ((Entry)menge.FindByName("Entry")).Text);

            var output = phone.Do("type " + phone.Find("Entry") + " " + shown.Replace("50", "75"));

            // No alert in the command's output means the field took the edit with its separators.
            Assert.DoesNotContain("[alert]", output);
            Assert.Equal(1234.75, phone.Read(() => menge.Number));
        }

        [Fact]
        public void Password_field_reports_the_password_and_shows_it_on_the_eye()
        {
            PasswordInputControl password = null;
            var phone = ControlScreen.Start(() => password = new PasswordInputControl());

            // The field is found by the line showing "Passwort".
            phone.Type("Passwort", "geheim1");
            phone.Tap("auge_gray.svg");

            Assert.Equal("geheim1", phone.Read(() => password.Password));
            // The eye tap has switched ShowPassword on, and the typed text is still the reported
            // password.
            Assert.True(phone.Read(() => password.ShowPassword));
        }

        [Fact]
        public void Text_field_reports_the_text_on_completion()
        {
            TextInputControl input = null;
            string completed = null;
            var phone = ControlScreen.Start(() => input = new TextInputControl { Description = "Notiz" });
            // The handler reads Text at the moment Completed fires, so the assert proves the typed
            // text was in place by then.
            input.Completed += (sender, e) => completed = input.Text;

            phone.Do("type " + phone.Find("Editor") + " Dünger am Montag");

            Assert.Equal("Dünger am Montag", completed);
        }
    }
}
