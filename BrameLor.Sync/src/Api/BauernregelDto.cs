/*
 * Data object holding one saying together with its numeric id and the date it belongs to.
 */
using Newtonsoft.Json;
using System;

namespace BrameLor.Sync.Api
{
    public class BauernregelDto
    {
        public int Id { get; set; }

        public DateTime Datum { get; set; }

        public string Spruch { get; set; }
    }
}
