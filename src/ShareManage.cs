using System.Collections.Generic;

namespace CalraZo
{
    /// <summary>
    /// What the pages hand each other.
    /// </summary>
    public static class ShareManage
    {
        /// <summary>
        /// The deal on show.
        /// </summary>
        public static Deal deal;

        /// <summary>
        /// The listed deals by id.
        /// </summary>
        public static IDictionary<string, Deal> deals = new Dictionary<string, Deal>();

        /// <summary>
        /// The chosen city's name, which the deal list asks for.
        /// </summary>
        public static string city = "北京";

        /// <summary>
        /// Null until login.
        /// </summary>
        public static User user;

        public static Coupon coupon;

        /// <summary>
        /// The listed coupons by couponId.
        /// </summary>
        public static IDictionary<long, Coupon> coupons = new Dictionary<long, Coupon>();

        public static Order order;

        public static void Logout()
        {
            user = null;
        }
    }
}
