namespace CalraZo
{
    /// <summary>
    /// A tab of CatsListBar, built in code by the page that shows it.
    /// </summary>
    public class Category : BaseModel
    {
        public int id { get; set; }
        public string name { get; set; }
    }
}
