/*
 * Holds per-advertisement click data: a bounce flag and a click count, linked to the ad by
 * IdWerbeanzeige.
 */
using System;

namespace BrameLor.Sync.Models.Dto
{
    public class WerbungInfoDto
    {
        public Guid Id { get; set; }
        public Guid IdWerbeanzeige { get; set; }

        public bool UserHasClickedBounce { get; set; }
        public int CountClicks { get; set; }
    }
}
