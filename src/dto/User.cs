/*
 * Holds the logged-in user's id and name, kept in ShareManage.user.
 */
namespace CalraZo
{
    public class User : BaseModel
    {
        public string id { get; set; }
        public string username { get; set; }
    }
}
