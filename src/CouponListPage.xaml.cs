/*
 * Shows the user's coupons and switches between used and unused sets through the header's right
 * link. The category bar holds a fixed static list of three entries and is hidden in used mode.
 * showData starts a download for each set the first time it is needed and binds an empty list in
 * the meantime. The callbacks parse the JSON, replace the list and call showData again. Cells pick
 * up their coupon and the current category on layout passes. Selecting a coupon stores it in
 * ShareManage and navigates to the detail page with its id.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
 
namespace CalraZo
{
    public partial class CouponListPage : PhoneApplicationPage
    {
        /// <summary>
        /// Shared by all instances; ids 1–3 match the cases CouponListCell.show switches on.
        /// </summary>
        private static IList<Category> _cats;
        
        private bool used;
        private IList<Coupon> usedList;
        private IList<Coupon> unusedList;

        /// <summary>
        /// Two buffers used in turn, so each refresh of the unused view hands the list a different
        /// instance from the one it currently shows.
        /// </summary>
        private IList<Coupon> unusedList1 = new List<Coupon>();
        private IList<Coupon> unusedList2 = new List<Coupon>();
        
        static CouponListPage()
        {
            _cats = new List<Category>();
            _cats.Add(new Category() { id = 1, name = "快过期" });
            _cats.Add(new Category() { id = 2, name = "新购买" });
            _cats.Add(new Category() { id = 3, name = "附近的"    });
        }

        public CouponListPage()
        {
            InitializeComponent();
			// Every page using Utils.MainApplicationBar shares that one bar object;
			// MainApplicationBarSel(1) marks this page's entry when it loads.
			base.ApplicationBar = Utils.MainApplicationBar;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // Clears the selection on return, so tapping the same coupon again still raises
            // SelectionChanged.
            if (couponsList != null) couponsList.SelectedIndex = -1;
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
			Utils.MainApplicationBarSel(1);
			
            // One-time setup: unhooking keeps a repeat Loaded from adding a second click handler.
            Loaded -= PhoneApplicationPage_Loaded;
            header.MoveRightLinkToTop();

            header.RightLink.Click += RightLink_Click;
            catsList.ItemsSource = Cats;
            used = false;
            toggleUsed();
        }

        private void RightLink_Click(object sender, RoutedEventArgs e)
        {
            used = !used;
            toggleUsed();
        }
        public IList<Category> Cats
        {
            get
            {
                return _cats;
            }
        }

        protected void toggleUsed()
        {
            if (used)
            {
                header.Title = "已消费 惠享券";
                header.RightLink.Content = "查看未消费";

                // Height 0 hides the category bar in used mode; NaN in the other branch restores
                // automatic sizing.
                catsList.Height = 0;
            }
            else
            {
                header.Title = "未消费 惠享券";
                header.RightLink.Content = "查看已消费";
                
                catsList.Height = Double.NaN;
            }
            header.SubTitle = "惠享券";
            showData();
        }
        
        private void cat_Changed(object sender, Category cat)
        {
            showData();
        }
        
        private void showData()
        {
            if (used)
            {
                // Null means not yet requested. Assigning an empty list before the request stops a
                // second download if showData runs again while the first is in flight.
                if (usedList == null)
                {
                    string fileName = "Coupon-" + ShareManage.user.id + "-Used";

                    usedList = new List<Coupon>();
                    new DownloadManager("http://www.groupbuy.example/api/v2/coupons?filter=used", onDataUsed).Get(fileName, null, DownloadCallType.Normal);
                }

                couponsList.ItemsSource = usedList;
            }
            else
            {
                Category cat = catsList.CurrentCat;
                // The unused view stays unbound until the category bar has a current category,
                // which it sets on its first layout pass and then reports through cat_Changed.
                if (cat != null)
                {
                    if (unusedList == null)
                    {
                        string fileName = "Coupon-" + ShareManage.user.id + "-Unused";

                        unusedList = new List<Coupon>();
                        new DownloadManager("http://www.groupbuy.example/api/v2/coupons", onDataUnused).Get(fileName, null, DownloadCallType.Normal);
                    }

                    // Alternates buffers: if list1 is bound, list2 is refilled, and vice versa.
                    // The copy takes all of unusedList.
                    IList<Coupon> _unused = couponsList.ItemsSource == unusedList1 ? unusedList2 : unusedList1;
                    _unused.Clear();
                    (_unused as List<Coupon>).AddRange(unusedList);

                    couponsList.ItemsSource = _unused;
                }
            }
        }
        
        private void onDataUsed(object sender, object e, string s)
        {
            // Replacing the placeholder means the following showData binds the parsed coupons.
            usedList = ParseCoupons(s);

            showData();
        }

        private void onDataUnused(object sender, object e, string s)
        {
            unusedList = ParseCoupons(s);

            showData();
        }
        
        private IList<Coupon> ParseCoupons(string s)
        {
            IList<Coupon> _list = new List<Coupon>();

            JObject root = JObject.Parse(s);
            
            // Expects a "coupons" array at the root. A later entry with the same couponId
            // overwrites the earlier one in ShareManage.coupons.
            foreach (JObject m in root["coupons"])
            {
                Coupon coupon = BaseModel.Parse<Coupon>(m, new Coupon());
                _list.Add(coupon);
                // CouponDetailPage looks the coupon up here by the id it is opened with.
                ShareManage.coupons[coupon.couponId] = coupon;
            }
            
            return _list;
        }

        // 可视化变动
        private void couponsList_LayoutUpdated(object sender, EventArgs e)
        {
            IList<CouponListCell> _l = Utils.GetChildObjects<CouponListCell>(couponsList);
            Category c = catsList.CurrentCat;
            foreach (CouponListCell cell in _l)
            {
                // Cells get their coupon through Tag; reassigning only on change avoids a redraw
                // on every layout pass.
                if (cell.Tag is Coupon && cell.Tag != cell.Coupon)
                {
                    cell.Coupon = (Coupon)cell.Tag;
                }
                // Switching tabs changes CurrentCat, and this pushes the new category to every
                // realised cell so their labels follow.
                if (cell.cat != c)
                {
                    cell.cat = c;
                }
            }
        }
        
        private void couponsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 列表元素点击

            Coupon item = couponsList.SelectedItem as Coupon;
            if (item != null)
            {
                ShareManage.coupon = item;
                // The detail page receives the coupon both through ShareManage.coupon and as the
                // id in the query string.
                Utils.Navigate(this, "/part/CouponDetailPage.xaml?id=" + item.couponId);
            }
        }
    }
}
