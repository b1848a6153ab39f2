/*
 * Reads the per-SyncType version list, or replaces all of it, in the SyncTypeVersionModels
 * collection.
 */
using System.Collections.Generic;
using System.Linq;
using AppToolsV3.LocalDB.LiteDB;

namespace AppToolsV3.Sync.Controller.DB
{
    public static class SyncTypeVersionModelDBController
    {
        public static void Replace(IEnumerable<SyncTypeVersionModel> elements)
        {
            // DeleteAll runs first, so the collection ends up holding exactly the given elements.
            DBContext.Instance.SyncTypeVersionModels().DeleteAll();
            DBContext.Instance.SyncTypeVersionModels().Insert(elements);
        }

        public static IEnumerable<SyncTypeVersionModel> GetAll()
        {
            // ToList fills a list from the LiteDB cursor.
            return DBContext.Instance.SyncTypeVersionModels().FindAll().ToList();
        }
    }
}
