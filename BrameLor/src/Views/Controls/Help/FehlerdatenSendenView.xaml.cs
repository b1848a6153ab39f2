/*
 * Lets the user send error data manually, with an optional contact entry, from inside a flyout.
 * The submit handler passes the contact or null to SubmitCommand and then starts closing the
 * surrounding FlyoutControl without waiting. The command logs a fatal entry, creates an error
 * report record, shows a success flyout over the main page and closes the parent flyout.
 */
using System;
using System.Threading.Tasks;
using AppToolsV3.Commanding;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Extensions;
using BrameLor.Sync.Models.DBProxies;
using BrameLor.Views.Pages;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Help {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FehlerdatenSendenView : ContentView {
        private static readonly Logger _logger = new Logger();
        
        public FehlerdatenSendenView() {
            InitializeComponent();
        }

        private void SubmitButton_Clicked(object sender, EventArgs e) {
            // Empty or whitespace-only input stays null, so the log records the fallback text
            // instead of blanks.
            string contact = null;
            
            if(!string.IsNullOrWhiteSpace(EntryContact.Text))
                contact = EntryContact.Text;

            SubmitCommand.Execute(contact);

            this.GetParentOfType<FlyoutControl>().CloseAsync();
        }

        private void CloseButton_Clicked(object sender, EventArgs e) {
            this.GetParentOfType<FlyoutControl>().CloseAsync();
        }

        /// <summary>
        /// Each read builds a new command. The success flyout is awaited on the captured context
        /// before the parent flyout is closed.
        /// </summary>
        public OccupyingCommand SubmitCommand => new OccupyingCommand( async obj => {
                string contact = obj as string;
                _logger.Fatal(new FehlerdatenException("Fehlerdaten manuell gesendet"), "Contact", contact ?? "Nicht angegeben");

                FehlerberichtDBProxy.CreateFehlerbericht(contact);

                await new FlyoutControl("Erfolgreich übermittelt", MainPage.Instance) {
                        Direction = FlyoutControl.Directions.Top,
                        InnerContent = new FehlerdatenGesendetView()
                    }
                     .OpenAsync()
                     .ConfigureAwait(true);

                await this.GetParentOfType<FlyoutControl>().CloseAsync().ConfigureAwait(false);
            } );

        /// <summary>
        /// The nested exception gives the fatal log entry a distinct type for manually sent
        /// reports.
        /// </summary>
        private class FehlerdatenException : Exception {
            public FehlerdatenException()
                : base() { }

            public FehlerdatenException(string message)
                : base(message) { }

            public FehlerdatenException(string message, Exception innerException)
                : base(message, innerException) { }
        }
    }
}
