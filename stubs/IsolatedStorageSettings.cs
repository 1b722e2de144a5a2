// Stand-in for Windows Phone's IsolatedStorageSettings, for the tests on .NET: the members that the
// app calls, over a dictionary that Save writes to a JSON file beside the test binaries and that
// ApplicationSettings reads back.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private static readonly string FilePath = Path.Combine(AppContext.BaseDirectory, "IsolatedStorageSettings.json");
        private static IsolatedStorageSettings applicationSettings;
        private readonly Dictionary<string, object> values;

        private IsolatedStorageSettings(Dictionary<string, object> values)
        {
            this.values = values;
        }

        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                if (applicationSettings == null)
                {
                    var stored = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
                        : null;
                    applicationSettings = new IsolatedStorageSettings(stored ?? new Dictionary<string, object>());
                }
                return applicationSettings;
            }
        }

        public object this[string key]
        {
            get { return values[key]; }
            set { values[key] = value; }
        }

        public bool Contains(string key)
        {
            return values.ContainsKey(key);
        }

        public bool Remove(string key)
        {
            return values.Remove(key);
        }

        public void Save()
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
        }
    }
}
