/*
 * Static helpers for the ad info records in the local database. Each record is keyed by its Guid
 * Id and linked to an ad through IdWerbeanzeige.
 */
using AppToolsV3.LocalDB.LiteDB;
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Dto;
using BrameLor.Sync.Models.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrameLor.Sync.Controller
{
    public static class WerbungInfoDBController
    {
        /// <summary>
        /// Looks up the record for the ad; if there is none, WerbungInfoFactory builds one, which
        /// is inserted before it is returned.
        /// </summary>
        public static WerbungInfoDto GetOrCreateInfo(this wetter_Werbeanzeigen werbung)
        {
            var info = DBContext.Instance.WerbungInfoDtos()
                                               .FindOne(x => x.IdWerbeanzeige == werbung.ID);

            if (info == null)
            {
                info = new WerbungInfoFactory().Create(werbung);

                DBContext.Instance.WerbungInfoDtos().Insert(info);
            }

            return info;
        }

        public static WerbungInfoDto GetById(Guid id)
        {
            return DBContext.Instance.WerbungInfoDtos().FindById(id);
        }

        public static bool Update(WerbungInfoDto werbungInfo)
        {
            return DBContext.Instance.WerbungInfoDtos().Update(werbungInfo);
        }

        internal static bool Delete(WerbungInfoDto werbungInfo)
        {
            return DBContext.Instance.WerbungInfoDtos().Delete(werbungInfo.Id);
        }

        /// <summary>
        /// Removes every info record linked to the ad and returns true only if at least one record
        /// was deleted.
        /// </summary>
        internal static bool DeleteFor(wetter_Werbeanzeigen werbeanzeige)
        {
            return DBContext.Instance.WerbungInfoDtos().DeleteMany(x=>x.IdWerbeanzeige == werbeanzeige.ID) > 0;
        }

        /// <summary>
        /// Returns the records whose click count is above zero; WerbeanzeigenController.PushClicks
        /// reads them to send the clicks to the server.
        /// </summary>
        public static List<WerbungInfoDto> GetWerbungInfosWithClicks()
        {
            return DBContext.Instance.WerbungInfoDtos()
                                     .Find(x => x.CountClicks > 0)
                                     .ToList();
        }
    }
}
