/*
 * Runs the purchase of the deal in ShareManage.deal inside a browser and watches where it
 * navigates. Loaded opens the buy page for the deal id. Navigating adds a source flag to
 * order-check URLs, and hands the payment return URI to checkSuccess. checkSuccess asks the server
 * for the order's status, and onData shows an alert and opens the deal detail page once the order
 * reports as paid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Newtonsoft.Json.Linq;
using System.Windows.Navigation;

namespace CalraZo
{
    public partial class BuyDealPage : PhoneApplicationPage
    {
        public BuyDealPage()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            string _url = string.Format("http://i.cyvaria.com/deal/buy/{0}?f=ios",
                Utils.UrlEncode(ShareManage.deal.id));
            browser.Navigate(new Uri(_url));
        }

        private void browser_Navigating(object sender, NavigatingEventArgs e)
        {
            string url = e.Uri.ToString();

            bool flag = false;
            if (!Utils.ContainsSourceFlag(url))
            {
                if (url.StartsWith("http://i.cyvaria.com/order/check/"))
                {
                    url = Utils.AppendSourceFlag(url);
                    flag = true;
                }
            }

            // Cancelling alone would drop the step, so the flagged URL is navigated to in its
            // place; that raises Navigating again for the new URL.
            if (flag)
            {
                e.Cancel = true;                
                browser.Navigate(new Uri(url));
            }
            else if (url.StartsWith("http://i.cyvaria.com/order/return/alipaywap"))
            {
                checkSuccess(e.Uri);
            }
        }

        private void checkSuccess(Uri uri)
        {
            try
            {                    
                string orderId = Utils.ParseQueryString(uri.Query.Substring(1))["out_trade_no"];
                // Keeps the text before the first dash, so out_trade_no "12345-1" gives "12345".
                // With no dash, or with an empty query, Substring throws and the catch passes the
                // error on.
                orderId = orderId.Substring(0, orderId.IndexOf('-'));
                string url = string.Format(@"http://www.cyvaria.com/api/v2/account/orderstatus?orderid={0}", orderId);
                new DownloadManager(url, onData).Get(null, null, DownloadCallType.Normal);

            }
            catch (Exception ex)
            {
                Utils.ProcessException(ex);
            }
        }

        private void onData(object sender, object e, string s)
        {
            try
            {
                JObject root = JObject.Parse(s);
                // Only a string equal to "true", in any case, counts as paid. A non-string value
                // becomes null through the as cast, so it leaves the page where it is.
                s = (root["order"]["isPayed"] as JValue).Value as string;

                if ("true".Equals(s, StringComparison.OrdinalIgnoreCase))
                {
                    Utils.Alert("团购成功", "dorlenor");
                    Utils.Navigate(this, "/part/DealDetailPage.xaml?id=" + Utils.UrlEncode(ShareManage.deal.id));
                }                 
            }
            catch (Exception ex)
            {
                Utils.ProcessException(ex);
            }
        }

        private void browser_NavigationFailed(object sender, System.Windows.Navigation.NavigationFailedEventArgs e)
        {
            e.Handled = true;
        }

        private void browser_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {

        }
    }
}
