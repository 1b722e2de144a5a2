/*
 * Lists the user's orders under two fixed categories, ids 1 and 2, each backed by its own list
 * that is downloaded on first use. showData binds the list for the selected category and starts
 * its download the first time. The download callbacks parse the response, store it and call
 * showData again to rebind. Layout updates push each cell's Tag into its Order, and a selection
 * stores the order in ShareManage.order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Newtonsoft.Json.Linq;

namespace CalraZo
{
    public partial class OrderListPage : PhoneApplicationPage
    {
        /// <summary>
        /// Static, so the two categories are built once and shared by every page instance.
        /// </summary>
        private static IList<Category> _cats;
        public IList<Category> Cats
        {
            get
            {
                return _cats;
            }
        }

        static OrderListPage()
        {
            _cats = new List<Category>();
            _cats.Add(new Category() { id = 1, name = "已付款" });
            _cats.Add(new Category() { id = 2, name = "未付款" });
        }

        /// <summary>
        /// Null means the list was never requested; an empty list means its download is pending or
        /// returned nothing.
        /// </summary>
        private IList<Order> paidList;
        private IList<Order> newList;

        public OrderListPage()
        {
            InitializeComponent();
            this.ApplicationBar = Utils.MainApplicationBar;
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // Clearing the selection on each return lets the same order be picked again and raise
            // SelectionChanged.
            if (ordersList != null)
            {
                ordersList.SelectedIndex = -1;
            }
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            Utils.MainApplicationBarSel(2);

            this.Loaded -= PhoneApplicationPage_Loaded;

            catsList.ItemsSource = Cats;

            this.showData();
        }

        private void cat_Changed(Object sender, Category cat)
        {
            showData();
        }

        private void showData()
        {
            Category cat = this.catsList.CurrentCat;

            if (cat != null)
            {
                if (cat.id == 1)
                {
                    // The empty list is stored before the download starts, so a repeated showData
                    // binds it instead of asking again. The key is per user: user 42 gives
                    // "Order-42-Paid".
                    if (paidList == null)
                    {
                        string key = @"Order-" + ShareManage.user.id + @"-Paid";
                        this.paidList = new List<Order>();
                        new DownloadManager(@"http://www.cyvaria.com/api/v2/orders?filter=paid", onDataPaid).Get(key, null, DownloadCallType.Normal);
                    }
                    this.ordersList.ItemsSource = paidList;
                }
                else if (cat.id == 2)
                {                    
                    if (this.newList == null)
                    {
                        string key = @"Order-" + ShareManage.user.id + @"-New";
                        this.newList = new List<Order>();
                        new DownloadManager(@"http://www.cyvaria.com/api/v2/orders", onDataNew).Get(key, null, DownloadCallType.Normal);
                    }
                    this.ordersList.ItemsSource = newList;
                }
            }
        }


        private void onDataPaid(object sender, object e, String s)
        {
            this.paidList = this.ParseOrders(s);
            // ItemsSource still holds the empty placeholder, so showData is called again to bind
            // the parsed list; no new download starts, because the list is no longer null.
            this.showData();
        }

        private void onDataNew(object sender, object e, String s)
        {
            this.newList = this.ParseOrders(s);
            this.showData();
        }

        private IList<Order> ParseOrders(string s)
        {
            IList<Order> list = new List<Order>();
            // A null or empty response gives an empty list. Otherwise each element of the orders
            // array becomes a new Order.
            if (s != null && s.Length > 0)
            {
                JObject root = JObject.Parse(s);
                foreach (JObject obj in root["orders"])
                {
                    list.Add(BaseModel.Parse<Order>(obj,new Order()));
                }
            }
            return list;
        }

        private void ordersList_LayoutUpdated(object sender, EventArgs e)
        {
            var elements = Utils.GetChildObjects<OrderListCell>(this.ordersList, null);
            foreach (var item in elements)
            {
                // The comparison is by reference, so only cells whose Tag holds a different Order
                // are redrawn.
                if (item.Tag is Order && item.Tag != item.Order)
                {
                    item.Order = item.Tag as Order;
                }
            }
        }

        private void ordersList_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {            
            Order order = this.ordersList.SelectedItem as Order;
            // This is null when the selection is cleared, as in OnNavigatedTo; the shared order
            // then stays as it was.
            if (order != null)
            {
                ShareManage.order = order;
            }
        }
    }
}
