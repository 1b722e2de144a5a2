namespace CalraZo
{
    /// <summary>
    /// A shop where a deal or coupon is redeemed.
    /// </summary>
    public class RedemptionLocations : BaseModel
    {
        public string name { get; set; }
        public string address { get; set; }
        public string phone { get; set; }
        public double lat { get; set; }
        public double lng { get; set; }
    }
}
