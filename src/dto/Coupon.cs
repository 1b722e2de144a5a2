/*
 * Holds a coupon as a JSON reply gives it, filled by BaseModel.Parse; ShareManage.coupons keys
 * coupons by couponId.
 */
using System.Collections.Generic;

namespace CalraZo
{
    public class Coupon : BaseModel
    {
        public long couponId { get; set; }
        public string title { get; set; }
        public string code { get; set; }
        public string smallImageUrl { get; set; }
        public string tinyImageUrl { get; set; }
        /// <summary>
        /// Shown as the reply gives it.
        /// </summary>
        public string expiresAt { get; set; }
        /// <summary>
        /// Stays null where the reply has no such array.
        /// </summary>
        public List<RedemptionLocations> redemptionLocations { get; set; }
    }
}
