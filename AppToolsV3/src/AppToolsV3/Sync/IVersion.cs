/*
 * A versioned sync item with a Vorgang string, a numeric version and an id getter.
 */
namespace AppToolsV3.Sync
{
    public interface IVersion
    {
        string Vorgang { get; set; }
        long Version { get; set; }
        object GetId();
    }

}
