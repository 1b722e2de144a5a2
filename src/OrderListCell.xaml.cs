/*
 * List cell that draws one order's deal image and title, its count and its amount. Assigning Order
 * stores the order and redraws the cell at once.
 */
using System.Windows.Controls;

namespace CalraZo
{
    public partial class OrderListCell : UserControl
    {
        public OrderListCell()
        {
            InitializeComponent();          
        }

        private Order _order;
        public Order Order
        {
            get
            {
                return _order;
            }
            set
            {
                _order = value;
                this.show(value);
            }
        }

        /// <summary>
        /// Reads order.deal, so a null order or a null deal throws here.
        /// </summary>
        public void show(Order order)
        {
            this.image.Source = Utils.string2ImageSource(order.deal.imageurl);
            this.titleLabel.Text = order.deal.title;
            this.countLabel.Text = order.count.ToString();
            this.totalLabel.Text = order.amount.ToString();
        }
    }
}
