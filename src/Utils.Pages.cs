using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace CalraZo
{
    /// <summary>
    /// The helpers that need a page, the visual tree or the phone's shell.
    /// </summary>
    public static partial class Utils
    {
        /// <summary>
        /// Navigates through the page, or through the root frame where page is null.
        /// </summary>
        public static void Navigate(PhoneApplicationPage page, string url)
        {
            Uri uri = new Uri(url, UriKind.Relative);
            if (page != null)
                page.NavigationService.Navigate(uri);
            else
                ((App)Application.Current).RootFrame.Navigate(uri);
        }

        /// <summary>
        /// Goes to url once a user is logged in; else to the login page, which goes on to url.
        /// </summary>
        public static void navigateAfterLogin(PhoneApplicationPage page, string url)
        {
            if (ShareManage.user != null)
                Navigate(page, url);
            else
                Navigate(page, "/part/LoginPage.xaml?url=" + UrlEncode(url));
        }

        public static string GetQueryStringValue(PhoneApplicationPage page, string key)
        {
            string value;
            return page.NavigationContext.QueryString.TryGetValue(key, out value) ? value : null;
        }

        public static void Alert(string message, string title)
        {
            MessageBox.Show(message, title, MessageBoxButton.OK);
        }

        /// <summary>
        /// Every descendant of type T, depth first in document order; only those with that Name
        /// where a name is given.
        /// </summary>
        public static IList<T> GetChildObjects<T>(DependencyObject parent, string name = null) where T : FrameworkElement
        {
            List<T> found = new List<T>();
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T element = child as T;
                if (element != null && (name == null || element.Name == name))
                    found.Add(element);
                found.AddRange(GetChildObjects<T>(child, name));
            }
            return found;
        }

        /// <summary>
        /// An image of a relative or absolute address; null for an empty one.
        /// </summary>
        public static ImageSource string2ImageSource(string url)
        {
            if (string.IsNullOrEmpty(url))
                return null;
            return new BitmapImage(new Uri(url, UriKind.RelativeOrAbsolute));
        }

        private static ApplicationBar mainApplicationBar;

        /// <summary>
        /// One bar for the deal, coupon, order and settings pages, its buttons in that order.
        /// </summary>
        public static ApplicationBar MainApplicationBar
        {
            get
            {
                if (mainApplicationBar == null)
                {
                    mainApplicationBar = new ApplicationBar();
                    AddBarButton("团购", "/images/appbar/deals.png", "/DealListPage.xaml", false);
                    AddBarButton("惠享券", "/images/appbar/coupons.png", "/CouponListPage.xaml", true);
                    AddBarButton("订单", "/images/appbar/orders.png", "/OrderListPage.xaml", true);
                    AddBarButton("设置", "/images/appbar/settings.png", "/part/SettingsPage.xaml", false);

                    ApplicationBarMenuItem city = new ApplicationBarMenuItem("选择城市");
                    city.Click += (sender, e) => Navigate(null, "/CityPage.xaml");
                    mainApplicationBar.MenuItems.Add(city);
                }
                return mainApplicationBar;
            }
        }

        private static void AddBarButton(string text, string icon, string url, bool needsLogin)
        {
            ApplicationBarIconButton button = new ApplicationBarIconButton(new Uri(icon, UriKind.Relative));
            button.Text = text;
            button.Click += (sender, e) =>
            {
                if (needsLogin)
                    navigateAfterLogin(null, url);
                else
                    Navigate(null, url);
            };
            mainApplicationBar.Buttons.Add(button);
        }

        /// <summary>
        /// Disables the button of the page on show and enables the others.
        /// </summary>
        public static void MainApplicationBarSel(int index)
        {
            for (int i = 0; i < MainApplicationBar.Buttons.Count; i++)
            {
                ((ApplicationBarIconButton)MainApplicationBar.Buttons[i]).IsEnabled = i != index;
            }
        }
    }
}
