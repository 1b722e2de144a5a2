using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CalraZo
{
    /// <summary>
    /// Base of the classes that the JSON replies fill.
    /// </summary>
    public class BaseModel
    {
        /// <summary>
        /// Fills the model's public properties from the JSON object by name, case-insensitive,
        /// nested objects and arrays included, and returns the model.
        /// </summary>
        public static T Parse<T>(JObject json, T model) where T : BaseModel
        {
            using (JsonReader reader = json.CreateReader())
            {
                new JsonSerializer().Populate(reader, model);
            }
            return model;
        }
    }
}
