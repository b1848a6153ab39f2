// Stand-in for Xamarin.Essentials (the device): DeviceInfo and DeviceDisplay of the stand-in
// phone, an Android phone run on this machine with a 1080 x 2160 px screen at density 2.625
// (411 x 823 dp, the page size of the stand-in Android).
namespace Xamarin.Essentials
{
    public struct DevicePlatform
    {
        readonly string _name;

        DevicePlatform(string name) => _name = name;

        internal static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public override string ToString() => _name;
    }

    public struct DeviceIdiom
    {
        readonly string _name;

        DeviceIdiom(string name) => _name = name;

        internal static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");

        public override string ToString() => _name;
    }

    public enum DeviceType
    {
        Physical,
        Virtual
    }

    public static class DeviceInfo
    {
        public static string Model => "Stand-in Phone";

        public static string Manufacturer => "Stand-in";

        public static string VersionString => "10";

        public static DevicePlatform Platform => DevicePlatform.Android;

        public static DeviceIdiom Idiom => DeviceIdiom.Phone;

        public static DeviceType DeviceType => DeviceType.Virtual;
    }

    public struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }

        public double Height { get; }

        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo { get; } = new DisplayInfo(1080, 2160, 2.625);
    }
}
