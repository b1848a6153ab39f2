using System;
using AppToolsV3.LocalDB.LiteDB;
using BrameLor.Sync.Api;
using BrameLor.Sync.Controller;
using Xunit;

namespace BrameLor.Tests.Sync
{
    [Collection("LocalDB")]
    public class SpruchDefinitionTests
    {
        [Fact]
        public void The_saying_of_a_date_matches_month_and_day_else_the_rooster()
        {
            // Dated as the backend sends it: a local date without zone, which LiteDB hands back in
            // UTC (the day before, east of Greenwich).
            var sayings = DBContext.Instance.GetNamedCollection<SpruchDefinitionDto>("SpruchDefinitionDtos");
            sayings.Upsert(new SpruchDefinitionDto { Id = 77, Datum = new DateTime(2020, 3, 14), Spruch = "Märzenstaub", Bild = "200_Feld_1", IdFarbschema = 2 });
            try
            {
                Assert.Equal("Märzenstaub", SpruchDefinitionDBController.GetSpruchDefinitionForDate(new DateTime(2031, 3, 14)).Spruch);
                Assert.Equal("100_Hahn_1", SpruchDefinitionDBController.GetSpruchDefinitionForDate(new DateTime(2031, 3, 15)).Bild);
            }
            finally
            {
                sayings.Delete(77);
            }
        }
    }
}
