using AppToolsV3.Services;

namespace AppToolsV3.Droid.Services
{
    public class DeviceService : IDeviceService
    {
        /// <summary>
        /// The keyboard (input method) the user has chosen, e.g. to tell a Samsung keyboard apart.
        /// </summary>
        public string DefaultInput => Android.Provider.Settings.Secure.GetString(DroidStaticValues.MainActivity.ContentResolver, Android.Provider.Settings.Secure.DefaultInputMethod);
    }
}
