/*
 * Gives typed access to each named LiteDB collection of the sync layer, plus a file store for
 * advertisement images. Each accessor opens its collection by a fixed name, so that string is the
 * storage identity: changing it leaves the old data unread. Some accessors ensure indexes on every
 * call. The static constructor registers the error-report id mapping before any member of this
 * class runs. Replace is the shared delete-all-then-insert used when a new set replaces the local
 * one.
 */
using AppToolsV3.LocalDB.LiteDB;
using System.Collections.Generic;
using LiteDB;
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Dto;

namespace BrameLor.Sync.Models.Extensions
{
    static class DBContextExtensions
    {
        static DBContextExtensions()
        {
            // Set on the global mapper, so it applies to every use of BsonMapper.Global in the
            // process. The second argument turns auto-id on, so a report inserted with an empty
            // Guid gets one generated.
            BsonMapper.Global.Entity<wetter_Fehlerbericht>()
                .Id(x => x.ID, true);
        }

        public static ILiteCollection<WeatherDataDto> WeatherData(this DBContext context)
        {
            // EnsureIndex runs on every call. LiteDB creates an index only when it is missing, so
            // repeated calls do not rebuild it.
            var col = context.GetNamedCollection<WeatherDataDto>("WeatherData");
            col.EnsureIndex(x => x.DisplayName);
            col.EnsureIndex(x => x.DisplayPlz);
            return col;
        }

        public static ILiteCollection<WeatherSyncErrorDto> WeatherSyncErrorDtos(this DBContext context)
        {
            return context.GetNamedCollection<WeatherSyncErrorDto>("WeatherSyncErrorDtos");
        }

        public static ILiteCollection<SpruchFarbschemaDto> SpruchFarbschemaDtos(this DBContext context)
        {
            return context.GetNamedCollection<SpruchFarbschemaDto>("SpruchFarbschemaDtos");
        }

        public static ILiteCollection<SpruchDefinitionDto> SpruchDefinitionDtos(this DBContext context)
        {
            var col = context.GetNamedCollection<SpruchDefinitionDto>("SpruchDefinitionDtos");
            col.EnsureIndex(x => x.Datum);
            return col;
        }

        public static ILiteCollection<wetter_Werbeanzeigen> WetterWerbeanzeigen(this DBContext context)
        {
            return context.GetNamedCollection<wetter_Werbeanzeigen>("WetterWerbeanzeigen");
        }

        public static ILiteCollection<wetter_Zeitplanung> WetterZeitplanung(this DBContext context)
        {
            var col = context.GetNamedCollection<wetter_Zeitplanung>("WetterZeitplanung");
            col.EnsureIndex(x => x.Id_Werbeanzeige);
            return col;
        }

        public static ILiteCollection<WerbungInfoDto> WerbungInfoDtos(this DBContext context)
        {
            var col = context.GetNamedCollection<WerbungInfoDto>("WerbungInfoDtos");
            col.EnsureIndex(x => x.IdWerbeanzeige);
            return col;
        }

        internal static ILiteCollection<wetter_Fehlerbericht> Fehlerberichte(this DBContext context)
        {
            return context.GetNamedCollection<wetter_Fehlerbericht>("Fehlerberichte");
        }

        public static AppToolsV3.Data.Files.LocalFileStore WerbungBilder(this DBContext context)
        {
            // A new store object is created per call, and only the folder name links the
            // instances.
            return new AppToolsV3.Data.Files.LocalFileStore("WerbungBilder");
        }

        public static void Delete(this ILiteCollection<WeatherDataDto> collection, CityDto city)
        {
            // Deletes by the city's Id used as the document key. Nothing is removed unless a
            // WeatherDataDto was stored with an Id equal to that city id.
            collection.Delete(city.Id);
        }

        /// <summary>
        /// Deletes every document, then inserts the given set.
        /// </summary>
        public static void Replace<T>(this ILiteCollection<T> collection, IEnumerable<T> items)
        {
            // Between these two calls the collection is empty, so a concurrent reader can find no
            // items. An empty items argument leaves the collection empty.
            collection.DeleteAll();
            collection.Insert(items);
        }
    }
}
