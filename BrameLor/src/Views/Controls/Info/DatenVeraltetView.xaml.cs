/*
 * Shows content inside a flyout and offers two actions: the close button closes the enclosing
 * flyout, while the problem button opens a bottom flyout holding an error-report view over the
 * main page, then closes the enclosing flyout.
 */
using System;
using System.Threading.Tasks;
using AppToolsV3.Commanding;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Extensions;
using BrameLor.Views.Controls.Help;
using BrameLor.Views.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DatenVeraltetView : ContentView
    {
        public DatenVeraltetView()
        {
            this.InitializeComponent();
        }

        private void ProblemButton_Clicked(object sender, EventArgs e)
        {
            // The getter builds a new command on every access, so each click runs a fresh
            // instance.
            ProblemCommand.Execute();
        }

        private void CloseButton_Clicked(object sender, EventArgs e)
        {
            // Closes the nearest FlyoutControl ancestor that contains this view.
            this.GetParentOfType<FlyoutControl>().CloseAsync();
        }

        private OccupyingCommand ProblemCommand
        {
            get { return new OccupyingCommand(async () =>
            {
                await new FlyoutControl("Fehlerbericht senden", MainPage.Instance)
                {
                    Direction = FlyoutControl.Directions.Bottom,
                    InnerContent = new FehlerdatenSendenView()
                }.OpenAsync().ConfigureAwait(true);
                // The enclosing flyout closes only after the report flyout's OpenAsync task has
                // finished.
                await this.GetParentOfType<FlyoutControl>().CloseAsync().ConfigureAwait(false);
            }); }
        }
    }
}
