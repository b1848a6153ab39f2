/*
 * A banner view whose info button opens a flyout from the page that hosts it, but only when that
 * page implements IFlyoutPage. A click runs a command that is created once and then reused, and
 * that command awaits OpenAsync on a new KeinInternetViewFlyout.
 */
using AppToolsV3.Commanding;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Views.Extensions;
using AppToolsV3.Views.Pages.Interfaces;
using BrameLor.Views.Controls.Info;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Offline
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoInternetBanner : ContentView, IDisposable
    {
        #region Private Field

        private const int _animationDuration = 500;

        private OccupyingCommand _openCommand;

        #endregion Private Field

        #region Construction

        public NoInternetBanner()
        {
            InitializeComponent();
        }

        #endregion Construction

        #region Public Method

        public void Dispose()
        {
        }

        #endregion Public Method

        #region Private Method

        #region EventHandling

        private void ButtonInfo_Clicked(object sender, EventArgs e)
        {
            OpenCommand.Execute();
        }

        #endregion EventHandling

        #endregion Private Method

        #region Commands

        /// <summary>
        /// Created on first access and cached in _openCommand, so every click goes through the same
        /// command instance.
        /// </summary>
        private OccupyingCommand OpenCommand => _openCommand ?? (_openCommand = new OccupyingCommand(async () =>
        {
            IFlyoutPage mainFlyout = this.GetParentPage() as IFlyoutPage;

            // When the banner has no parent page, or that page is not an IFlyoutPage, the click
            // does nothing.
            if (mainFlyout == null)
                return;

            // ConfigureAwait(false) lets the continuation run off the UI thread, which is harmless
            // here because nothing follows the await.
            await new KeinInternetViewFlyout(mainFlyout).OpenAsync().ConfigureAwait(false);
        }));

        #endregion Commands
    }
}
