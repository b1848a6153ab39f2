/*
 * Creates a WerbungInfoDto for an ad, giving it a new random Guid on each call and linking it to
 * the ad's ID.
 */
using System;
using BrameLor.Sync.Models.Dto;

namespace BrameLor.Sync.Api
{
    public class WerbungInfoFactory
    {
        public WerbungInfoDto Create(wetter_Werbeanzeigen werbung)
        {
            return new WerbungInfoDto()
            {
                Id = Guid.NewGuid(),
                IdWerbeanzeige = werbung.ID
            };
        }
    }
}
