/*
 * GET request returning the full list of SpruchDefinitionDto entries.
 */
using System.Collections.Generic;
using ServiceStack;

namespace BrameLor.Sync.Api
{
    [Route("wetter_sprueche", "GET")]
    public class SpruchDefinitionAllRequest 
        : IReturn<List<SpruchDefinitionDto>>
    {
    }
}
