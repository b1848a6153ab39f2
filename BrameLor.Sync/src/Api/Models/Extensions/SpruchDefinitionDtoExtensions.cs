/*
 * Looks up the SpruchFarbschemaDto of a SpruchDefinitionDto by passing its IdFarbschema to
 * SpruchFarbschemaDBController.GetSpruchFarbschema.
 */
using BrameLor.Sync.Controller;

namespace BrameLor.Sync.Api.Models.Extensions;

public static class SpruchDefinitionDtoExtensions
{
    #region Methoden


    public static SpruchFarbschemaDto GetSpruchFarbschema(this SpruchDefinitionDto spruchDefinition)
    {
        return SpruchFarbschemaDBController.GetSpruchFarbschema(spruchDefinition.IdFarbschema);
    }

    #endregion
}
