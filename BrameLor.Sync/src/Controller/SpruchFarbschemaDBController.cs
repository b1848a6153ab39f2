/*
 * Looks up a saying's colour scheme in the local database and replaces the stored schemes after a
 * sync. Id 0 and any id not found both return the built-in scheme (green logo, black text), so
 * callers always get a scheme.
 */
using AppToolsV3;
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Logging;
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Extensions;
using System.Collections.Generic;

namespace BrameLor.Sync.Controller
{
    public static class SpruchFarbschemaDBController
    {
        public static SpruchFarbschemaDto DefaultSpruchFarbschema { get; } = new SpruchFarbschemaDto
        {
            LogoColor = StaticValues.MRGreen,
            TextColor = StaticValues.MRBlack
        };

        public static SpruchFarbschemaDto GetSpruchFarbschema(int id)
        {
            // Id 0 is answered without a database read.
            if (id == 0) return DefaultSpruchFarbschema;
            return DBContext.Instance.SpruchFarbschemaDtos().FindById(id) ?? DefaultSpruchFarbschema;
        }

        internal static void Replace(IEnumerable<SpruchFarbschemaDto> spruchFarbschemas)
        {
            // The collection is cleared first, so schemes missing from the new set are dropped
            // rather than kept.
            DBContext.Instance.SpruchFarbschemaDtos().DeleteAll();
            DBContext.Instance.SpruchFarbschemaDtos().Insert(spruchFarbschemas);
        }
    }
}
