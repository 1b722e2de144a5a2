/*
 * Settings page that shows the signed-in user or a not-signed-in label, and the app version. One
 * button either sends the user to log in and then back to this page, or logs out and redraws the
 * page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using CalraZo.res;

namespace CalraZo
{
    public partial class SettingsPage : PhoneApplicationPage
    {
        public SettingsPage()
        {
            InitializeComponent();
            this.ApplicationBar = Utils.MainApplicationBar;
        }

        /// <summary>
        /// Loaded stays hooked, so the labels are redrawn each time the page loads, including after
        /// a return from login.
        /// </summary>
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            Utils.MainApplicationBarSel(3);

            refresh();
        }

        protected void refresh()
        {
            if (ShareManage.user == null)
            {
                userLabel.Text = "您还未登录";
                loginButton.Content = "登录 & 注册";
            }
            else
            {
                userLabel.Text = ShareManage.user.username;
                loginButton.Content = "登出";
            }

            this.versionLabel.Text = Utils.Version;
        }

        /// <summary>
        /// 登录或注册按钮被点击
        /// </summary>
        private void loginButton_Click(object sender, RoutedEventArgs e)
        {
            if (ShareManage.user == null)
            {
                Utils.navigateAfterLogin(this, "/part/SettingsPage.xaml");
            }
            else
            {
                ShareManage.Logout();
                // Redrawn at once so the label and button show the logged-out state.
                this.refresh();
            }
        }
    }
}
