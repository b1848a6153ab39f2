using AppToolsV3.Services;
using Xamarin.Forms;

namespace AppToolsV3.Droid.Services
{
    public static class ServiceRegistry
    {
        /// <summary>
        /// Registers the Android implementations of the services AppToolsV3 resolves through
        /// DependencyService; runs before the Forms application is created.
        /// </summary>
        public static void InitServices()
        {
            DependencyService.Register<IHttpMessageHandlerFactory, HttpMessageHandlerFactory>();
            DependencyService.Register<ISafeAreaService, SafeAreaService>();
            DependencyService.Register<IAppService, AppService>();
            DependencyService.Register<IDeviceService, DeviceService>();
            DependencyService.Register<ITextService, TextService>();
            DependencyService.Register<IFileService, FileService>();
        }
    }
}
