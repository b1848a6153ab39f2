/*
 * Builds each chooser through ControlScreen.Start, whose factory runs during the activity's
 * creation. The factory also assigns the local variable. Taps target the shown text. Control
 * properties are read back through Read, which runs the lambda on the main thread and blocks for
 * its result.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Controls.Buttons;
using Xamarin.Forms;
using Xunit;

namespace BrameLor.Tests.Controls
{
    /// <summary>The toolkit's choosers on the stand-in phone: a tap chooses, the control reports the chosen text.</summary>
    [Collection("LocalDB")]
    public class ChoiceControlTests
    {
        [Fact]
        public void Choice_control_reports_the_tapped_option()
        {
            // The variable is only set once Start has run the factory. The handler is therefore
            // attached after creation and sees the tap, but nothing raised during creation.
            ChoiceControl choice = null;
            var reported = new List<string>();
            var phone = ControlScreen.Start(() => choice = new ChoiceControl { FirstText = "Acker", SecondText = "Grünland" });
            choice.SelectionChanged += (sender, text) => reported.Add(text);

            phone.Tap("Grünland");

            Assert.Equal("Grünland", phone.Read(() => choice.ChosenText));
            // The single tap must raise SelectionChanged exactly once, with the chosen caption.
            Assert.Equal(new[] { "Grünland" }, reported);
        }

        [Fact]
        public void An_option_chosen_before_the_captions_is_marked_once_they_arrive()
        {
            ChoiceControl choice = null;
            TripleChoiceControl triple = null;
            // ChosenText is assigned before the captions in each initializer, so the selection
            // arrives while no option text yet matches it.
            var phone = ControlScreen.Start(() => new StackLayout
            {
                Children =
                {
                    (choice = new ChoiceControl { ChosenText = "Grünland", FirstText = "Acker", SecondText = "Grünland" }),
                    (triple = new TripleChoiceControl { ChosenText = "Woche", FirstText = "Tag", SecondText = "Woche", ThirdText = "Monat" }),
                }
            });

            // The button named "Second" holds the second caption, so its IsSelected shows the
            // early choice was matched once the captions came.
            Assert.True(phone.Read(() => choice.FindByName<SelectableButton>("Second").IsSelected));
            Assert.True(phone.Read(() => triple.FindByName<SelectableButton>("Second").IsSelected));
        }

        [Fact]
        public void Triple_choice_control_reports_the_tapped_option()
        {
            TripleChoiceControl choice = null;
            var phone = ControlScreen.Start(() => choice = new TripleChoiceControl { FirstText = "Tag", SecondText = "Woche", ThirdText = "Monat" });

            phone.Tap("Monat");

            Assert.Equal("Monat", phone.Read(() => choice.ChosenText));
        }

        [Fact]
        public void Swipe_control_selects_the_tapped_item()
        {
            SwipeControl swipe = null;
            // The selection starts at "Weizen", so the tap has to move it for the assert to pass.
            var phone = ControlScreen.Start(() => swipe = new SwipeControl { ItemsSource = new ObservableCollection<string> { "Weizen", "Gerste", "Mais" }, SelectedItem = "Weizen" });

            phone.Tap("Mais");

            Assert.Equal("Mais", phone.Read(() => swipe.SelectedItem));
        }
    }
}
