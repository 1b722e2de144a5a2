namespace cyvaria.dto
{
    /// <summary>
    /// A deal's price and refund terms; 1 in a refund flag means supported.
    /// </summary>
    public class DealOptions
    {
        public double price { get; set; }
        public double value { get; set; }
        public int isSupportSevenRefund { get; set; }
        public int isSupportExpireRefund { get; set; }
    }
}
