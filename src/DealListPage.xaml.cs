/*
 * Shows the deals of ShareManage.city in dealsList. The Loaded handler makes the first load;
 * OnNavigatedTo reloads only when the city has changed since then, and the header's right link
 * reloads without the stored reply. onData parses the reply, keeps each deal in ShareManage.deals
 * by id for DealDetailPage, and binds the list. Choosing a deal stores it in ShareManage.deal and
 * opens its detail page by id.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Newtonsoft.Json.Linq;

namespace CalraZo
{
    /// <summary>
    /// The start page: the deals of ShareManage.city.
    /// </summary>
    public partial class DealListPage : PhoneApplicationPage
    {
        /// <summary>
        /// The city whose deals are shown; coming back reloads only when ShareManage.city changed.
        /// </summary>
        private string shownCity;

        public DealListPage()
        {
            InitializeComponent();
            this.ApplicationBar = Utils.MainApplicationBar;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // Index 0 is the deals button, the first that MainApplicationBar adds, so the bar
            // disables it on this page.
            Utils.MainApplicationBarSel(0);

            // Clears the selection when coming back, so tapping the same deal again navigates.
            if (dealsList != null) dealsList.SelectedIndex = -1;

            // shownCity is null until the first load, so a first visit leaves loading to the
            // Loaded handler; only a later return with another city reloads here.
            if (shownCity != null && shownCity != ShareManage.city)
            {
                loadDeals(DownloadCallType.Normal);
            }
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the page is shown once more, and unsubscribing keeps the
            // click handler from being added twice.
            Loaded -= PhoneApplicationPage_Loaded;
            header.RightLink.Click += RightLink_Click;

            loadDeals(DownloadCallType.Normal);
        }

        private void RightLink_Click(object sender, RoutedEventArgs e)
        {
            // NoCacheCallback skips the stored reply and stores the fresh one.
            loadDeals(DownloadCallType.NoCacheCallback);
        }

        private void loadDeals(DownloadCallType call)
        {
            // Set before the request, so OnNavigatedTo compares against the city asked for even
            // while the reply is pending.
            shownCity = ShareManage.city;
            string url = "http://www.groupbuy.example/api/v2/deals?city=" + Utils.UrlEncode(shownCity);
            // The store key holds the city, so each city's reply is kept apart, such as
            // "Deals-北京".
            new DownloadManager(url, onData).Get("Deals-" + shownCity, null, call);
        }

        private void onData(object sender, object e, string s)
        {
            IList<Deal> deals = new List<Deal>();

            JObject root = JObject.Parse(s);
            foreach (JObject m in root["deals"])
            {
                Deal deal = BaseModel.Parse<Deal>(m, new Deal());
                deals.Add(deal);
                // DealDetailPage looks deals up here by the id in its query; a repeated id keeps
                // the later deal.
                ShareManage.deals[deal.id] = deal;
            }

            dealsList.ItemsSource = deals;
        }

        private void dealsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Deal deal = dealsList.SelectedItem as Deal;
            // Setting SelectedIndex to -1 in OnNavigatedTo raises this with nothing selected,
            // hence the null check.
            if (deal != null)
            {
                ShareManage.deal = deal;
                Utils.Navigate(this, "/part/DealDetailPage.xaml?id=" + Utils.UrlEncode(deal.id));
            }
        }
    }
}
