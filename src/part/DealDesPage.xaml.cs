/*
 * Shows the description of ShareManage.deal, with a countdown and a share link in the header.
 * Loaded fetches the deal's pitch HTML, puts it into a bundled template and loads the result into
 * the browser. It also starts a timer that is created once and then reused.
 */
using System;
using System.Text;
using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;

namespace CalraZo.part
{
    public partial class DealDesPage : PhoneApplicationPage
    {
        public DealDesPage()
        {
            InitializeComponent();
        }
       
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= PhoneApplicationPage_Loaded;

            header.RightLink.Content = "分享";
            header.RightLink.Click += share_Click;

            Deal deal = ShareManage.deal;

            // The cache key is per deal: id 7 gives "DealDetail-7".
            string key = "DealDetail-" + deal.id;
            string strUrl = "http://www.cyvaria.com/api/v2/deal/"+deal.id+"?show=pitchHtml";
            DownloadManager down = new DownloadManager(strUrl, onData);
            down.Get(key, null, DownloadCallType.NoNetworkWhenCacheFound);
            // On the first visit OnNavigatedTo runs before Loaded, while timer is still null, so
            // the first start happens here.
            if (timer == null)
            {
                timer = new DealLeftTimer(this, leftLabel);
            }
            timer.Deal = deal;
            timer.start();
        }

        
        private void onData(Object sender,object e, String s)
        {
            JObject root = JObject.Parse(s);

            // If the response has no deal object, this lookup throws.
            JValue val = root["deal"]["pitchHtml"] as JValue;
            String html = val.Value as string;

            string path = "res/tpl.txt";
            string con = Utils.ReadResString(path);
            // The template must contain {0}, which is replaced by the HTML, so "A{0}B" gives "A" +
            // html + "B". Without the marker, pos is -1 and Substring throws.
            int pos = con.IndexOf("{0}");
            StringBuilder ssb = new StringBuilder();
            ssb.Append(con.Substring(0, pos));
            ssb.Append(html);
            ssb.Append(con.Substring(pos + 3));

            this.browser.NavigateToString(Utils.ConvertHtmlContent(ssb.ToString()));
        }

        /// <summary>
        /// Shares the deal's title and its page on the site.
        /// </summary>
        private void share_Click(object sender, RoutedEventArgs e)
        {
            ShareLinkTask task = new ShareLinkTask();
            task.Title = ShareManage.deal.title;
            task.LinkUri = new Uri("http://i.cyvaria.com/deal/" + Utils.UrlEncode(ShareManage.deal.id));
            task.Show();
        }

        private DealLeftTimer timer;

        private void PhoneApplicationPage_Unloaded(object sender, RoutedEventArgs e)
        {
            if (timer != null)
            {
                timer.Dispose();
            }
        }

        /// <summary>
        /// Unloaded stopped the countdown when the page was left; it runs again on return.
        /// </summary>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            if (timer != null)
            {
                timer.start();
            }
        }
    }
}
