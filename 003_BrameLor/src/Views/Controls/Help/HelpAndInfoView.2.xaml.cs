using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AppToolsV3;
using AppToolsV3.Logging;
using AppToolsV3.Xamarin;
using AppToolsV3.Xamarin.Areas.Menu;

using BrameLor.Common.Services;

namespace BrameLor.Views.Controls.Help
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpAndInfoView : ContentView
    {
        #region    --  Class Methods and Constructors  --
        /// <summary>
        /// One logger shared by every instance of this view; the string passed is this file's
        /// build-machine path, identifying the log source.
        /// </summary>
        private static readonly Logger _logger = new Logger( "D:\\a\\1\\s\\BrameLor\\BrameLor\\Views\\Controls\\Help\\HelpAndInfoView.xaml.cs" );
        #endregion ____________ CLASS METHODS AND CONSTRUCTORS ____________
    }
}
