/*
 * Exposes a read-only DefaultInput string for the device.
 */
namespace AppToolsV3.Services
{
    public interface IDeviceService
    {
        string DefaultInput { get; }
    }
}
