/*
 * Holds an order's deal, count and amount, filled through BaseModel.Parse.
 */
namespace CalraZo
{
    public class Order : BaseModel
    {
        public Deal deal { get; set; }
        public int count { get; set; }
        public double amount { get; set; }
    }
}
