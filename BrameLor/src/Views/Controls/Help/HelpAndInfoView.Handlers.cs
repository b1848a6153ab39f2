/*
 * Button handlers for a help panel shown inside a flyout: closing walks up the visual tree to the
 * enclosing FlyoutControl, while the support and email buttons pass the text currently shown in
 * their labels to the device dialer and mail composer.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AppToolsV3;
using AppToolsV3.Logging;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Extensions;

namespace BrameLor.Views.Controls.Help
{
    public partial class HelpAndInfoView : ContentView
    {
        // The elements that InitializeComponent builds and the handlers it wires.
        private Button BtnClose;
        private Label LblSupport;
        private Button BtnSupport;
        private Label LblEmail;
        private Button BtnEmail;
        private Button BtnCloseBottom;

        private void BtnClose_Clicked(object sender, System.EventArgs e)
        {
            // Closes the nearest FlyoutControl ancestor, not just this view.
            this.GetParentOfType<FlyoutControl>().CloseAsync();
        }

        private void BtnSupport_Clicked(object sender, System.EventArgs e)
        {
            // Dials whatever number the support label currently displays.
            PhoneDialer.Open(LblSupport.Text);
        }

        private void BtnEmail_Clicked(object sender, System.EventArgs e)
        {
            // Subject and body stay null, and the label text becomes the single recipient.
            Email.ComposeAsync(new EmailMessage(null, null, LblEmail.Text));
        }

        #region    --  Class Methods and Constructors  --
        private static readonly Logger _logger = new Logger( "D:\\a\\1\\s\\BrameLor\\BrameLor\\Views\\Controls\\Help\\HelpAndInfoView.xaml.cs" );
        #endregion ____________ CLASS METHODS AND CONSTRUCTORS ____________
    }
}
