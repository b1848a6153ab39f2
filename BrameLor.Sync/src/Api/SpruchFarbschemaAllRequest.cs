/*
 * GET request returning the full list of SpruchFarbschemaDto entries.
 */
using System.Collections.Generic;
using ServiceStack;

namespace BrameLor.Sync.Api
{
    [Route("wetter_farbschema", "GET")]
    public class SpruchFarbschemaAllRequest 
        : IReturn<List<SpruchFarbschemaDto>>
    {
    }
}
