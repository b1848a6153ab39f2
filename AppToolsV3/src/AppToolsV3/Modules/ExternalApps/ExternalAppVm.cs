using AppToolsV3.Commanding;
using AppToolsV3.Services;
using AppToolsV3.Views;
using DATEN;
using Xamarin.Forms;

namespace AppToolsV3.Modules.ExternalApps
{
    /// <summary>
    /// One app of the stored app links, shown by ExternalAppView: its stored icon, its name, and a
    /// tap that opens the app, or its store page when it is not installed.
    /// </summary>
    public class ExternalAppVm : ViewModelBase
    {
        readonly MRAppref _definition;

        public ExternalAppVm(MRAppref definition)
        {
            _definition = definition;
        }

        public string Name => _definition.Beschreibung;

        /// <summary>
        /// The icon ExternalAppController stored for the app; null while none is stored.
        /// </summary>
        public ImageSource Icon
            => ExternalAppLocalDBController.PictureExists(_definition)
                ? ImageSource.FromStream(() => ExternalAppLocalDBController.LoadPicture(_definition))
                : null;

        public OccupyingCommand ClickCommand
            => new OccupyingCommand(() => AppService.Instance.OpenExternalOrStore(new OpenExternalOrStoreParams(_definition)));
    }
}
