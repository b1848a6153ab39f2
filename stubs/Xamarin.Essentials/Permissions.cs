// Stand-in for Xamarin.Essentials (the device): Permissions. The user of the stand-in phone
// grants every permission unless the device setting denies them (STANDIN_PERMISSIONS_DENIED=1
// or StandinDevice.PermissionsDenied).
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum PermissionStatus
    {
        Denied,
        Granted
    }

    public static class Permissions
    {
        public abstract class BasePermission
        {
            public virtual Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(Status);

            public virtual Task<PermissionStatus> RequestAsync() => Task.FromResult(Status);

            static PermissionStatus Status => StandinDevice.PermissionsDenied ? PermissionStatus.Denied : PermissionStatus.Granted;
        }

        public class LocationWhenInUse : BasePermission
        {
        }
    }
}
