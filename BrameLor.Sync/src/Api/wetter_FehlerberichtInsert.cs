/*
 * POST request that submits an error report with its id, creation time, contact and app version,
 * returning the stored wetter_Fehlerbericht.
 */
using ServiceStack;
using System;

namespace BrameLor.Sync.Api
{
    [Route("/wetter_fehlerbericht/", "POST", Summary = "wetter_FehlerberichtInsert",
        Notes = "Inserts a wetter_Fehlerbericht Item ")]
    public class wetter_FehlerberichtInsert : IReturn<wetter_Fehlerbericht>
    {
        public Guid ID { get; set; }
        public DateTime ErstelltAm { get; set; }
        public string Contact { get; set; }
        public string AppVersion { get; set; }
    }
}
