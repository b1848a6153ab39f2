/*
 * Banner shown when loading fails; clicking its button opens a bottom flyout hosting the
 * error-report view over the main page.
 */
using AppToolsV3.Commanding;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Views.Controls;
using BrameLor.Views.Controls.Help;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Weather.Banner
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingFailedBanner : ContentView
    {
        public LoadingFailedBanner()
        {
            InitializeComponent();
        }

        private void ProblemButton_Clicked(object sender, EventArgs e)
        {
            // Execute is called directly rather than bound in XAML, so the click handler is the
            // only trigger.
            this.ProblemCommand.Execute();
        }

        /// <summary>
        /// The expression-bodied property builds a new command on every access.
        /// </summary>
        OccupyingCommand ProblemCommand => new OccupyingCommand(async () =>
        {
            var fc = new FlyoutControl("Fehlerbericht senden", BrameLor.Views.Pages.MainPage.Instance)
            {
                Direction = FlyoutControl.Directions.Bottom,
                InnerContent = new FehlerdatenSendenView()
            };

            // ConfigureAwait(true) keeps the continuation on the captured context.
            await fc.OpenAsync().ConfigureAwait(true);

        });
    }
}
