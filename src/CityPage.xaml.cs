/*
 * Lists cities grouped by the first letter of their id and lets the user pick one as the shared
 * current city. On first load it asks DownloadManager for the city data in cache-first mode, and
 * the refresh link repeats the request in no-cache mode. onData parses the "divisions" array,
 * buckets City objects by uppercase initial, sorts the groups by letter and binds them to the
 * list. Selecting a city stores its name in ShareManage.city.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Newtonsoft.Json.Linq;


namespace CalraZo
{
    public partial class CitySelectPage : PhoneApplicationPage
    {
        /// <summary>
        /// Groups keyed by the uppercase first character of each division id, in ascending key
        /// order.
        /// </summary>
        IEnumerable<KeyValuePair<char, IList<City>>> cityMap;

        public CitySelectPage()
        {
            InitializeComponent();
        }

        private void loadCities(bool force = false)
        {
            DownloadCallType cType;
            if (force)
            {
                cType = DownloadCallType.NoCacheCallback;
            }
            else
            {
                cType = DownloadCallType.NoNetworkWhenCacheFound;
            }
            
            // onData receives the response text; the cache key and the bundled path are passed
            // along with the chosen mode.
            new DownloadManager("http://www.groupbuy.example/api/v2/divisions", onData).Get("cities", "res/cities.json", cType);
        }

        private void onData(object sender, object e, string s)
        {
            JObject root = JObject.Parse(s);
            
            IDictionary<char, IList<City>> _cityMap = new Dictionary<char, IList<City>>();
            char _char;
            foreach (JObject m in root["divisions"])
            {
                s = (string)m["id"];
                // Example: id "beijing" lands in group 'B'. An empty id makes the [0] index throw.
                _char = s.ToUpper()[0];

                if (!_cityMap.ContainsKey(_char))
                {
                    _cityMap[_char] = new List<City>();
                }
                _cityMap[_char].Add(BaseModel.Parse<City>(m, new City()));
            }

            // OrderBy is deferred, so the sort runs when the list enumerates cityMap.
            cityMap = _cityMap.OrderBy(M => M.Key);
            list.ItemsSource = cityMap;
        }
        
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Unhooked so a later Loaded event does not add a second refresh handler or reload the
            // data.
            Loaded -= PhoneApplicationPage_Loaded;
            header.RightLink.Content = "刷新";
            header.RightLink.Click += RightLink_Click;
            
            loadCities();
        }

        private void RightLink_Click(object sender, RoutedEventArgs e)
        {
            loadCities(true);
        }

        private void city_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            City city = (sender as ListBox).SelectedItem as City;
            if (city != null)
            {
                // Only the name is kept; a cleared selection (null) leaves the previous city in
                // place.
                ShareManage.city = city.name; 
            }
        }
    }
}
