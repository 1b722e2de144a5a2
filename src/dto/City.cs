/*
 * Holds a city's id and name, filled by BaseModel.Parse.
 */
namespace CalraZo
{
    public class City : BaseModel
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}
