using System.Collections.Generic;
using AppToolsV3.Views.Controls.FlyoutContent;
using AppToolsV3.Views.Controls.Input;
using Xamarin.Forms;
using Xunit;

namespace BrameLor.Tests.Controls
{
    /// <summary>The text-input flyout content on the stand-in phone: submit, delete and close reach the caller.</summary>
    [Collection("LocalDB")]
    public class TextInputContentTests
    {
        [Fact]
        public void Typed_text_is_submitted_and_delete_and_close_are_reported()
        {
            TextInputContent content = null;
            var reported = new List<string>();
            var phone = ControlScreen.Start(() => content = new TextInputContent { Title = "Bemerkung" });
            content.Submit += (sender, text) => reported.Add("Submit " + text);
            content.Delete += (sender, e) => reported.Add("Delete");
            content.Close += (sender, e) => reported.Add("Close");

            phone.Do("type " + phone.Find("Editor") + " Hecke schneiden");
            phone.Tap("Eingabe übernehmen");
            // Typed but not confirmed with the keyboard: the submit button still takes the text.
            phone.Read(() => content.FindByName<TextInputControl>("InputText").Text = "Zaun prüfen");
            phone.Tap("Eingabe übernehmen");
            phone.Tap("delete_black.svg");
            phone.Tap("x_black_white.svg");

            Assert.Equal(new[] { "Submit Hecke schneiden", "Submit Zaun prüfen", "Delete", "Close" }, reported);
        }
    }
}
