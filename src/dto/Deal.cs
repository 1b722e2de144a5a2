/*
 * Holds one deal of the deals reply, filled by BaseModel.Parse, with its price options and
 * redemption shops; DealListPage keys each deal by id in ShareManage.deals.
 */
using System;
using System.Collections.Generic;
using cyvaria.dto;

namespace CalraZo
{
    public class Deal : BaseModel
    {
        public string id { get; set; }
        public string title { get; set; }
        public string range { get; set; }
        public string imageurl { get; set; }
        public string largeImageUrl { get; set; }
        public string mediumImageUrl { get; set; }
        public int soldQuantity { get; set; }
        /// <summary>
        /// The reply's "endAt".
        /// </summary>
        public DateTime EndAt { get; set; }
        public string BusinessMainName { get; set; }
        public DealOptions options { get; set; }
        public List<RedemptionLocations> redemptionLocations { get; set; }

        public int merchantCount
        {
            // A reply without redemptionLocations leaves the list null, which counts as 0 shops.
            get { return redemptionLocations == null ? 0 : redemptionLocations.Count; }
        }

        public RedemptionLocations getRedemptionLocations(int index)
        {
            // Valid indexes run from 0 to merchantCount - 1.
            return redemptionLocations[index];
        }
    }
}
