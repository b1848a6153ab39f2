using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Logging;
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrameLor.Sync.Controller
{
    public static class SpruchDefinitionDBController
    {
        private static readonly Logger _logger = new Logger();

        public static SpruchDefinitionDto StandardSpruchDefinition { get; } = new SpruchDefinitionDto
        {
            Bild = "100_Hahn_1",
            IdFarbschema = 0,
            Spruch = "Kräht der Hahn auf dem Mist,\nändert sich das Wetter, oder es bleibt wie es ist."
        };

        public static List<SpruchDefinitionDto> GetAllSpruchDefinitionen()
        {
            return DBContext.Instance.SpruchDefinitionDtos().FindAll().ToList();
        }

        /// <summary>
        /// Matches on month and day only, so one saying serves every year. With no match, the
        /// built-in default is returned. The database hands dates back in UTC, so the saying's
        /// date is compared as the local date it was given for.
        /// </summary>
        public static SpruchDefinitionDto GetSpruchDefinitionForDate(DateTime date)
        {
            return GetAllSpruchDefinitionen().Find(x => x.Datum.ToLocalTime().Month == date.Month && x.Datum.ToLocalTime().Day == date.Day)
                ?? StandardSpruchDefinition;
        }

        /// <summary>
        /// Replaces the stored sayings with the given set.
        /// </summary>
        internal static void ReplaceSprueche(IEnumerable<SpruchDefinitionDto> definitionen)
        {
            DBContext.Instance.SpruchDefinitionDtos().Replace(definitionen);
        }
    }
}
