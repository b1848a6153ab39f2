/*
 * Downloads all saying definitions, drops the invalid ones and replaces the local set with the
 * rest. It returns false only when the request yields null, and in that case the local data stays
 * untouched.
 */
using BrameLor.Sync.Api;
using AppToolsV3.Api;
using DATEN;
using BrameLor.Sync.Models.Dto;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AppToolsV3.Logging;
using BrameLor.Sync.Controller;

namespace BrameLor.Sync.Api
{
    public class SpruchDefinitionController : BaseController
    {
        static readonly Logger _logger = new Logger();

        public SpruchDefinitionController() : base(MRService.Instance)
        {

        }

        public async Task<bool> LoadSpruchDefinitionenAsync()
        {
            var result = await GetDataAsync<List<SpruchDefinitionDto>>(new SpruchDefinitionAllRequest()).ConfigureAwait(false);

            if (result == null)
                return false;

            result = result.Where(IsValid).ToList();

            SpruchDefinitionDBController.ReplaceSprueche(result);

            return true;
        }

        /// <summary>
        /// A definition is valid only if it has a nonzero Id, a non-blank Bild and Spruch, and a
        /// positive IdFarbschema; for example, an entry whose IdFarbschema is 0 is dropped.
        /// </summary>
        private bool IsValid(SpruchDefinitionDto spruchDefinition)
        {
            if (spruchDefinition.Id == 0)
                return false;

            if (string.IsNullOrWhiteSpace(spruchDefinition.Bild))
                return false;

            if (string.IsNullOrWhiteSpace(spruchDefinition.Spruch))
                return false;

            if (spruchDefinition.IdFarbschema <= 0)
                return false;

            return true;
        }
    }
}
