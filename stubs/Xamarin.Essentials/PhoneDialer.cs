// Stand-in for Xamarin.Essentials.PhoneDialer (the device): opening the dialer is printed as one "[device] ..." line.
namespace Xamarin.Essentials
{
    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            StandinDevice.Print("dial " + number);
        }
    }
}
