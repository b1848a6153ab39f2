/*
 * Shows each toolkit control alone on a page, drives it through taps or main-thread calls, and
 * then checks the text dump or the control's own state. The page indicator is checked through the
 * widths of its dots. The snapshot view is checked by swapping its image maker for a lambda that
 * records its input. The selection table is checked through commands that append to a list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Controls.Tabellen;
using Xamarin.Forms;
using Xunit;

namespace BrameLor.Tests.Controls
{
    /// <summary>The toolkit's page dots, snapshot view and selection table on the stand-in phone.</summary>
    [Collection("LocalDB")]
    public class DisplayControlsTests
    {
        [Fact]
        public void Page_indicator_marks_the_active_page()
        {
            PageIndicator dots = null;
            var phone = ControlScreen.Start(() => dots = new PageIndicator { Count = 4 });

            // The assignment's value makes the lambda a Func<int>, so it fits Read, which also
            // puts the change on the main thread.
            phone.Read(() => dots.ActiveIndex = 2);

            // Each dot is a Grid whose first child's width marks it: 8 for the active one, 4
            // otherwise. With Count 4 and ActiveIndex 2, the third dot is the wide one.
            Assert.Equal(new[] { 4d, 4d, 8d, 4d }, phone.Read(() => dots.Children.Select(d => ((Grid)d).Children[0].WidthRequest).ToArray()));
        }

        [Fact]
        public void Snapshot_view_shows_the_picture_made_of_its_content()
        {
            UIToImageView snapshot = null;
            View pictured = null;
            var phone = ControlScreen.Start(() => snapshot = new UIToImageView
            {
                InnerContent = new Label { Text = "Ernte 2026" },
                ViewToImage = view => { pictured = view; return new MemoryStream(new byte[] { 1, 2, 3 }); }
            });

            // Wrapped to return true only so the void call fits Read<T>.
            phone.Read(() => { snapshot.ConvertToImage(); return true; });

            var shown = phone.Show();
            // After conversion the label's text is gone from the dump and an Image stands in its
            // place. The maker got the label set as InnerContent.
            Assert.DoesNotContain("Ernte 2026", shown);
            Assert.Contains("Image", shown);
            Assert.Equal("Ernte 2026", ((Label)pictured).Text);
        }

        [Fact]
        public void Selection_table_reports_the_tapped_row_and_edit()
        {
            var tapped = new List<string>();
            var phone = ControlScreen.Start(() => new SelectionTable
            {
                BindingContext = new SelectionTableVm
                {
                    TitleValue = "Menge",
                    EditCommand = new Command(() => tapped.Add("bearbeiten")),
                    Items =
                    {
                        new SelectionTable_SelectionVm { Name = "Weizen", ValueString = "120 kg", ClickedCommand = new Command(() => tapped.Add("Weizen")) },
                        new SelectionTable_SelectionVm { Name = "Gerste", ValueString = "80 kg", ClickedCommand = new Command(() => tapped.Add("Gerste")) }
                    }
                }
            });

            // The quotes match the row's label text exactly, not any line merely containing the
            // name.
            phone.Tap("\"Gerste\"");
            phone.Tap("edit_white_black.svg");

            // The row's command fires before the edit command, in tap order.
            Assert.Equal(new[] { "Gerste", "bearbeiten" }, tapped);
        }
    }
}
