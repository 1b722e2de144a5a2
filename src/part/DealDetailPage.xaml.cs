using System;
using System.Windows;
using Microsoft.Phone.Controls;

namespace CalraZo.part
{
    /// <summary>
    /// One deal, opened with its id from the deal list, or again by BuyDealPage after a payment.
    /// </summary>
    public partial class DealDetailPage : PhoneApplicationPage
    {
        public DealDetailPage()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            Deal deal = ShareManage.deals[Utils.GetQueryStringValue(this, "id")];
            ShareManage.deal = deal;
            header.MainTitle = deal.title;
            panel.Deal = deal;
        }
    }
}
