/*
 * Drives the pick list control through its view model: Sorten builds five options, and Show wraps
 * them with a config in a control whose submit and close callbacks append to one list. Each test
 * taps by shown text and then compares that list, sorted where the submit order is not fixed. The
 * dump's text order checks how options are arranged. Search, collections and the details editor
 * are each reached through their icons or captions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AppToolsV3.Views.Controls.OptionsList;
using Xunit;

namespace BrameLor.Tests.Controls
{
    /// <summary>The pick list on the stand-in phone: what the user ticks is what the caller gets on submit.</summary>
    [Collection("LocalDB")]
    public class OptionsListControlTests
    {
        /// <summary>
        /// The options keep this fixed order, favourites are only flagged, and every option may be
        /// unticked again.
        /// </summary>
        static List<SelectionVm> Sorten(params string[] favourites)
            => new[] { "Weizen", "Gerste", "Mais", "Hafer", "Roggen" }
                .Select(name => new SelectionVm(new OptionsListDto { Bezeichnung = name, IsFavorite = favourites.Contains(name) }) { IsAllowUncheck = true })
                .ToList();

        /// <summary>
        /// Submit and close write into the same list, so the order of entries shows what happened
        /// first.
        /// </summary>
        static ControlScreen Show(OptionsListConfig config, List<SelectionVm> items, List<string> submitted, List<CollectionItemVm> collections = null)
            => ControlScreen.Start(() =>
            {
                var control = new OptionsListControl();
                // The view model gets the control itself as well as the config, options and
                // collections; collections may be null.
                control.BindingContext = new OptionsListControlVm(control, config, items, collections)
                {
                    OnSubmit = selected =>
                    {
                        submitted.AddRange(selected.Select(s => s.Title));
                        return Task.CompletedTask;
                    },
                    OnClose = () => submitted.Add("geschlossen")
                };
                return control;
            });

        [Fact]
        public void Single_select_lists_favourites_first_and_submits_the_tapped_option()
        {
            var submitted = new List<string>();
            var phone = Show(new OptionsListConfig { SingleName = "Sorte", MultipleName = "Sorten" }, Sorten("Mais"), submitted);
            var shown = phone.Show();

            // Mais comes after Gerste in Sorten, yet as the favourite it is listed first.
            Assert.True(shown.IndexOf("\"Mais\"") < shown.IndexOf("\"Gerste\""));
            // In single mode the tap submits at once, so only Roggen is recorded.
            phone.Tap("\"Roggen\"");

            Assert.Equal(new[] { "Roggen" }, submitted);
            phone.Tap("x_black_white.svg");
            // Close appends its marker after the submit.
            Assert.Equal("geschlossen", submitted.Last());
        }

        [Fact]
        public void Multi_select_searches_ticks_all_found_and_submits_the_ticked_ones()
        {
            var submitted = new List<string>();
            var items = Sorten("Mais");
            // Hafer is ticked before the control is shown.
            items.Single(s => s.Title == "Hafer").IsSelected = true;
            var phone = Show(new OptionsListConfig { SelectionMode = OptionsListConfig.SelectionModes.Multi, SingleName = "Sorte", MultipleName = "Sorten" }, items, submitted);
            var shown = phone.Show();
            // The list runs ticked first, then favourites, then the rest: Hafer, then Mais, then
            // Gerste.
            Assert.True(shown.IndexOf("\"Hafer\"") < shown.IndexOf("\"Mais\"") && shown.IndexOf("\"Mais\"") < shown.IndexOf("\"Gerste\""));

            // The wait gives the search field time to appear before its Entry is looked up.
            phone.Tap("search_black.svg");
            phone.Do("wait 0.5");
            // Among the five names only Weizen contains "ei", so Gerste and the others drop out of
            // the list.
            phone.Do("type " + phone.Find("Entry") + " ei");
            Assert.DoesNotContain("\"Gerste\"", phone.Show());
            // Ticking all found adds Weizen; Hafer stays ticked from before, so the button reads
            // two.
            phone.Tap("multiselect_arrow_black.svg");
            phone.Tap("2 Sorten übernehmen");

            Assert.Equal(new[] { "Hafer", "Weizen" }, submitted.OrderBy(t => t));
        }

        [Fact]
        public void A_tapped_collection_ticks_its_options()
        {
            var submitted = new List<string>();
            var items = Sorten();
            // The collection holds the same Weizen and Roggen objects that sit in items, so
            // ticking it ticks those options.
            var mischung = new CollectionItemVm(new OptionsListConfig.CollectionItem { Name = "Wintermischung" }, items.Where(s => s.Title == "Weizen" || s.Title == "Roggen").ToList());
            var phone = Show(new OptionsListConfig { SingleName = "Sorte", MultipleName = "Sorten" }, items, submitted, new List<CollectionItemVm> { mischung });

            // The tap ticks both members; the take-over button then counts two.
            phone.Tap("\"Wintermischung\"");
            phone.Tap("2 Sorten übernehmen");

            Assert.Equal(new[] { "Roggen", "Weizen" }, submitted.OrderBy(t => t));
        }

        [Fact]
        public void A_collection_tapped_during_a_search_submits_all_its_options()
        {
            var submitted = new List<string>();
            var items = Sorten();
            var mischung = new CollectionItemVm(new OptionsListConfig.CollectionItem { Name = "Wintermischung" }, items.Where(s => s.Title == "Weizen" || s.Title == "Roggen").ToList());
            // Built by hand because this test needs OnSubmitCollection and an OpenDetails handler
            // in its config.
            var phone = ControlScreen.Start(() =>
            {
                var control = new OptionsListControl();
                control.BindingContext = new OptionsListControlVm(control, new OptionsListConfig { SingleName = "Sorte", MultipleName = "Sorten", OpenDetails = d => { } },
                    items, new List<CollectionItemVm> { mischung })
                {
                    OnSubmitCollection = (selected, collection) =>
                    {
                        submitted.AddRange(selected.Select(s => s.Title));
                        return Task.CompletedTask;
                    }
                };
                return control;
            });

            phone.Tap("search_black.svg");
            phone.Do("wait 0.5");
            phone.Do("type " + phone.Find("Entry") + " ei");
            // The search "ei" shows only Weizen, yet the collection still submits both of its
            // members.
            phone.Tap("\"Wintermischung\"");

            Assert.Equal(new[] { "Roggen", "Weizen" }, submitted.OrderBy(t => t));
        }

        [Fact]
        public void Details_editor_opens_for_the_tapped_option_and_its_save_submits_it_and_the_info_item_answers()
        {
            var submitted = new List<string>();
            OptionsListConfig.OpenDetailsConfig details = null;
            var infoTapped = false;
            var config = new OptionsListConfig
            {
                SingleName = "Sorte", MultipleName = "Sorten", OpenDetails = d => details = d,
                Infotext = "Deine Sorte fehlt?", OnInfoClicked = () => infoTapped = true
            };
            var phone = Show(config, Sorten(), submitted);

            // With OpenDetails set, the tap passes the option's dto to that handler.
            phone.Tap("\"Gerste\"");
            Assert.Equal("Gerste", details.Dto.Bezeichnung);
            // Save runs on the main thread with an edited dto; afterwards exactly one "Gerste"
            // must be in the list.
            phone.Read(() => { details.OnSave(new OptionsListDto { Bezeichnung = "Gerste", Subtitle = "120 kg/ha" }); return true; });
            // The info caption calls OnInfoClicked.
            phone.Tap("Deine Sorte fehlt?");

            Assert.Equal(new[] { "Gerste" }, submitted);
            Assert.True(infoTapped);
        }
    }
}
