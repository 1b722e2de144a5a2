/*
 * Shows one deal. A Deal set in code, or through the Deal dependency property, goes to show. show
 * fills the title, prices, sold count, image, refund labels and merchant buttons, and starts a
 * countdown timer tied to leftLabel. The timer is made on first show and disposed on Unloaded, and
 * the Deal setter calls show again to rebuild it. The buttons either set ShareManage.deal and
 * navigate, dial the merchant, or open the map page for a single merchant.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Tasks;
using cyvaria.dto;

namespace CalraZo
{
    public partial class DealDetailPanel : UserControl
    {
		public DealDetailPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A value set through XAML or a binding reaches the plain Deal property through the change
        /// callback. Setting Deal in code leaves this dependency property unchanged.
        /// </summary>
        public static readonly DependencyProperty DealProperty = DependencyProperty.Register( "Deal", typeof( Deal ), typeof( DealDetailPanel ), new PropertyMetadata( null, DealValuePropertyChanged ) );

        private static void DealValuePropertyChanged( DependencyObject sender, DependencyPropertyChangedEventArgs e )
        {
            var control = sender as DealDetailPanel;

            var deal = e.NewValue as Deal;
            control.Deal = deal;
        }

        private Deal _deal;
        public Deal Deal
        {
            get { return _deal; }
            set {
                var old = _deal;
                _deal = value;
                // show runs when the reference changes, or again after Unloaded has disposed the
                // timer, so the countdown restarts when the page shows the same deal. A null deal
                // leaves the previous content on screen.
                if ( old != value || timer == null)
                    show( value);
            }
        }

        /// <summary>
        /// The three merchant controls are collapsed first, and only those with data are made
        /// visible again, so an address or phone from the previous deal does not stay on screen.
        /// </summary>
        public void show( Deal deal )
        {

            if (deal != null )
            {

                if (timer == null)
                {
                    timer = new DealLeftTimer(this,leftLabel);
                }
                timer.Deal = deal;
                timer.start();
                this.titleLabel.Text = deal.title;
                // Prices use the format 0.##, so 12 shows as 12, 12.5 as 12.5 and 12.345 as 12.35.
                this.priceLabel.Text = "￥" + deal.options.price.ToString("0.##");
                this.valueLabel.Text = "￥" + deal.options.value.ToString("0.##");
                this.soldLabel.Text = String.Format("{0}人已购买", deal.soldQuantity.ToString());
                image.Source = Utils.string2ImageSource(deal.largeImageUrl);
                // Only a flag equal to 1 picks the supported text; 0 or any other value picks the
                // unsupported one.
                support1.Text =  1 == deal.options.isSupportSevenRefund ? "支持七天退款" : "不支持七天退款";
                support2.Text = 1== deal.options.isSupportExpireRefund ? "支持过期退款" : "不支持过期退款";
                BusinessMainName.Visibility= BusinessPhone.Visibility = BusinessAddress.Visibility = Visibility.Collapsed;
                string name = deal.BusinessMainName;
                if (name != null)
                {
                    this.BusinessMainName.Text = name;
                    this.BusinessMainName.Visibility=Visibility.Visible;


                    var merchantCount = deal.merchantCount;
                    // With one merchant, its first redemption location fills the address and
                    // phone. With more than one, the address button shows the count instead. With
                    // zero, only the name is shown.
                    if (merchantCount == 1)
                    {

                        var location = deal.getRedemptionLocations(0);

                        var address = location.address;
                        if (address != null && address.Length > 0)
                        {
                            // A 20-character address becomes its first 12 characters plus an
                            // ellipsis, while one of 17 or fewer characters stays whole.
                            if (address.Length > 17)
                            {
                                address = address.Substring( 0, 12) + "...";
                            }
                            this.BusinessAddress.Visibility = Visibility.Visible;
                            this.BusinessAddress.Content = address;
                        }

                        var phone = location.phone;
                        if (phone != null && phone.Length > 0)
                        {
                            this.BusinessPhone.Visibility = Visibility.Visible;
                            this.BusinessPhone.Content = phone;
                        }
                    }
                    else if (merchantCount > 1)
                    {
                        this.BusinessAddress.Visibility =Visibility.Visible;
                        this.BusinessAddress.Content =string.Format("查看分店信息 （{0}）", merchantCount);
                    }
                }

            }
        }

        private DealLeftTimer timer;
        private void UserControl_Unloaded( object sender, RoutedEventArgs e )
        {
            if( timer != null )
            {
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// ShareManage.deal is set before navigating, so it already holds this panel's deal when
        /// /BuyDealPage.xaml opens.
        /// </summary>
        private void button1_Click( object sender, RoutedEventArgs e )
        {
            ShareManage.deal = this.Deal;
            Utils.Navigate( null, "/BuyDealPage.xaml" );
        }

        private void hyperlinkButton1_Click( object sender, RoutedEventArgs e )
        {
            ShareManage.deal = this.Deal;
            Utils.Navigate( null, "/part/DealDesPage.xaml" );
        }

        /// <summary>
        /// Reads the number back from the button content that show set. PhoneCallTask lets the user
        /// confirm before dialing and labels the call with the merchant name.
        /// </summary>
        private void BusinessPhone_Click( object sender, RoutedEventArgs e )
        {
            var phone = BusinessPhone.Content as string;
            if (phone != null && phone.Length > 0)
            {
                var call = new PhoneCallTask
                {
                    PhoneNumber = phone,
                    DisplayName = BusinessMainName.Text
                };
                call.Show();
            }
        }

        /// <summary>
        /// Only a single-merchant deal whose first location has latitude and longitude both above 1
        /// opens the map page, with the deal id in the query. With several merchants the click does
        /// nothing.
        /// </summary>
        private void BusinessAddress_Click( object sender, RoutedEventArgs e )
        {
            var deal = this.Deal;
            var merchantCount= deal.merchantCount;
            if (merchantCount == 1)
            {
                var location = deal.getRedemptionLocations(0);
                if (location.lat > 1 && location.lng > 1)
                    Utils.Navigate( null, "/part/DealMap.xaml?id=" + deal.id);
            }
        }
    }
}
