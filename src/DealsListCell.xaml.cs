/*
 * A list row for one deal. A Deal dependency property lets XAML bind the deal, and its change
 * callback copies the value into the CLR Deal property. That setter redraws only when the
 * reference changes. show fills in the title, prices, sold count, image and range, and moves the
 * trailing label to sit just right of the sold count.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CalraZo
{
    public partial class DealsListCell : UserControl
    {
        public static readonly DependencyProperty DealProperty =
                   DependencyProperty.Register("Deal", typeof(Deal), typeof(DealsListCell),
                   new PropertyMetadata(null, DealValuePropertyChanged));

        private static void DealValuePropertyChanged(
          DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            DealsListCell control = sender as DealsListCell;
            Deal deal = e.NewValue as Deal;
            // Writing the CLR Deal property directly does not update the dependency property, so
            // the two can differ.
            control.Deal = deal;
        }

        private Deal _deal;
        public Deal Deal
        {
            get
            {
                return _deal;
            }
            set
            {
                Deal old = _deal;

                _deal = value;

                if (old != value)
                {
                    show(value);
                }
            }
        }
        
        public DealsListCell()
        {
            InitializeComponent();
        }

        public void show(Deal deal)
        {
            // A null deal leaves the previous content on screen.
            if (deal != null)
            {
                titleLabel.Text = deal.title;
                // "0.##" drops trailing zeros: 12.50 shows as ￥12.5 and 30 as ￥30.
                priceLabel.Text = "￥" + deal.options.price.ToString("0.##");
                valueLabel.Text = "￥" + deal.options.value.ToString("0.##");
                soldLabel.Text = deal.soldQuantity.ToString();

                // after
                Thickness margin = soldLabelAfter.Margin;
                // ActualWidth comes from the last completed layout pass, so it can still measure
                // the previous count's text.
                margin.Left = soldLabel.Margin.Left + soldLabel.ActualWidth + 2;
                soldLabelAfter.Margin = margin;
                

                image.Source = Utils.string2ImageSource(deal.mediumImageUrl);
                rangeLabel.Text = deal.range;
            }
        }
    }
}
