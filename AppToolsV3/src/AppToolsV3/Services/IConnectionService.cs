/*
 * Exposes the current connection state as a read-only property.
 */
namespace AppToolsV3.Services
{
    public interface IConnectionService
    {
        ConnectionState Connection { get; }
    }
}
