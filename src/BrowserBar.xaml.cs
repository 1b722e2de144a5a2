/*
 * Navigation bar for a WebBrowser held in the control's Tag. Back and forward run history.go
 * through script eval, and reload navigates to the browser's current Source again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace CalraZo
{
    public partial class BrowserBar : UserControl
    {
        public BrowserBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Tag must be set to the WebBrowser before any button is clicked; otherwise this returns
        /// null and each click handler throws.
        /// </summary>
        private WebBrowser Browser
        {
            get
            {                
                return this.Tag as WebBrowser;
            }
        }

        private void hyperlinkButton1_Click(object sender, RoutedEventArgs e)
        {
            Browser.InvokeScript("eval", "history.go(-1)");
        }

        private void hyperlinkButton2_Click(object sender, RoutedEventArgs e)
        {
            Browser.InvokeScript("eval", "history.go(1)");
        }

        private void hyperlinkButton3_Click(object sender, RoutedEventArgs e)
        {
            Browser.Navigate(Browser.Source);
        }
    }
}
