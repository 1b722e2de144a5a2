/*
 * Shows one coupon, looked up in ShareManage.coupons by the id query value, with its image, title
 * and code. The code is shown in groups of four and drawn as a bar code, in a panel that a button
 * shows and a tap hides.
 */
using System;
using System.Text;
using System.Windows;
using Microsoft.Phone.Controls;
using System.Windows.Controls;

namespace CalraZo.part
{
    public partial class CouponDetailPage : PhoneApplicationPage
    {
        public CouponDetailPage()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= PhoneApplicationPage_Loaded;
            // The id must parse as a long and exist in coupons, or this throws.
            long id = Convert.ToInt64(NavigationContext.QueryString["id"]);
            coupon = ShareManage.coupons[id];
            header.MainTitle = "美团券 - " + coupon.title;
            this.show(coupon);

            this.showBarCode();
        }
        public void show(Coupon coupon)
        {
            this.image.Source = Utils.string2ImageSource(coupon.tinyImageUrl);
            this.titleLabel.Text = coupon.title;
        }

        private void showBarCode()
        {
            StringBuilder sb = new StringBuilder(coupon.code);
            // Each insert makes the text longer, so stepping by 5 puts a space after every four
            // characters: "123456789012" becomes "1234 5678 9012".
            for (int i = 4; i < sb.Length; i+=5)
            {
                sb.Insert(i," ");
            }
            MyLabel.Text = sb.ToString();

            BarCode.Draw(this.MyCanvas, coupon.code);
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            Bar.Visibility = System.Windows.Visibility.Visible;
        }

        private void Bar_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Bar.Visibility = System.Windows.Visibility.Collapsed;
        }

        private Coupon coupon;
    }
}
