/*
 * Returns every ad from the WetterWerbeanzeigen collection as a newly built list.
 */
using AppToolsV3.LocalDB.LiteDB;
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace BrameLor.Sync.Controller
{
    public static class WerbeanzeigenDBController
    {
        #region Methods

        public static List<wetter_Werbeanzeigen> GetAll() => DBContext.Instance.WetterWerbeanzeigen().FindAll().ToList();

        #endregion Methods
    }
}
