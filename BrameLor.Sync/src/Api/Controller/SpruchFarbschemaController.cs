/*
 * Loads every colour scheme from the server through the base controller's request helper, drops
 * incomplete entries and hands the rest to the local database controller to replace the stored
 * schemes.
 */
using AppToolsV3.Api;
using AppToolsV3.LocalDB.LiteDB;
using DATEN;
using BrameLor.Sync.Api.Requests;
using BrameLor.Sync.Controller;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BrameLor.Sync.Api.Controller;

public class SpruchFarbschemaController : BaseController
{
    public SpruchFarbschemaController() : base(MRService.Instance)
    {

    }

    public Task<bool> LoadSpruchFarbschemasAsync()
    {
        return GetDataAsync(new SpruchFarbschemaAllRequest(), results =>
        {
            // Only entries passing Validate replace the local schemes.
            results = results.Where(Validate).ToList();

            // When every entry fails validation, an empty list is still passed on here.
            SpruchFarbschemaDBController.Replace(results);

        });
    }

    /// <summary>
    /// Rejects entries without an id or with a default logo or text colour.
    /// </summary>
    private bool Validate(SpruchFarbschemaDto spruchFarbschemaResult)
    {
        // The checks run in order and the first failing one rejects the entry, so an id of 0
        // counts as missing.
        if (spruchFarbschemaResult.Id == 0)
        {
            return false;
        }

        if (spruchFarbschemaResult.LogoColor == default)
        {
            return false;
        }

        if(spruchFarbschemaResult.TextColor == default)
        {
            return false;
        }
      
        return true;
    }
}
