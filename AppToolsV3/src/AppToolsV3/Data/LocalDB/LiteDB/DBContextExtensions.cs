/*
 * Gives each local store a typed accessor on DBContext. Single-item stores hold one record, full
 * collections hold many, the no-id collection is replaced as a whole, and app icons are kept as
 * files.
 */
using AppToolsV3.Data.Files;
using AppToolsV3.LocalDB.LiteDB;
using DATEN;
using LiteDB;

namespace AppToolsV3.Data.LocalDB.LiteDB
{
    /// <summary>
    /// The toolkit's stores in the local database; each is named after its accessor.
    /// </summary>
    public static class DBContextExtensions
    {
        public static SingleItemCollection<UserCompleteData> UserData(this DBContext context)
            => context.GetNamedSingleItemCollection<UserCompleteData>();

        public static SingleItemCollection<stm_Betrieb> Betrieb(this DBContext context)
            => context.GetNamedSingleItemCollection<stm_Betrieb>();

        public static SingleItemCollection<MRServiceInfoResponse> MRServiceInfo(this DBContext context)
            => context.GetNamedSingleItemCollection<MRServiceInfoResponse>();

        public static SingleItemCollection<MRProdukt> MRProdukt(this DBContext context)
            => context.GetNamedSingleItemCollection<MRProdukt>();

        /// <summary>
        /// This holds the same type as MRProdukt but in its own store, as a list rather than a
        /// single item.
        /// </summary>
        public static ILiteCollection<MRProdukt> TeilnehmendeMRs(this DBContext context)
            => context.GetNamedCollection<MRProdukt>();

        public static ILiteCollection<RechtlichesDokument> MRRechtlicheDokumente(this DBContext context)
            => context.GetNamedCollection<RechtlichesDokument>();

        /// <summary>
        /// This store is only ever rewritten whole: Replace deletes every item and then inserts the
        /// new list.
        /// </summary>
        public static NoIdCollection<MRAppref> ExternalApps(this DBContext context)
            => context.GetNamedNoIdCollection<MRAppref>();

        /// <summary>
        /// Each call builds a new LocalFileStore, but they all share the folder
        /// Files/AppIconStorage, created when missing.
        /// </summary>
        public static LocalFileStore AppIconStorage(this DBContext context)
            => new LocalFileStore(nameof(AppIconStorage));
    }
}
