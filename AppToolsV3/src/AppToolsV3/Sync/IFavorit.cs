/*
 * Marks an item that can be flagged as a favorite through IstFavorit.
 */
namespace AppToolsV3.Sync
{
    public interface IFavorit
    {
        bool IstFavorit { get; set; }
    }
}
