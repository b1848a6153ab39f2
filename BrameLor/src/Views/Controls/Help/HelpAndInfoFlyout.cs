/*
 * Builds a flyout with the fixed title "Hilfe und Info" for the given flyout page, showing a new
 * HelpAndInfoView with safe-area mode Both.
 */
using BrameLor.ViewModels;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Pages.Interfaces;

namespace BrameLor.Views.Controls.Help
{
    public class HelpAndInfoFlyout : FlyoutControl
    {
        public HelpAndInfoFlyout(IFlyoutPage flyoutPage) :
            base("Hilfe und Info", flyoutPage)
        {
            SafeAreaMode = FlyoutControl.SafeAreaModes.Both;
            InnerContent = new HelpAndInfoView();
        }
    }
}
