/*
 * Outcome of opening an external app or a store: none, the external app, or the store.
 */
namespace AppToolsV3.Services
{
    public enum OpenExternalOrStoreResult
    {
        None,
        External,
        Store
    }
}
