/*
 * A list row showing one coupon: image, title, number of redemption locations and expiry date,
 * plus a label pair whose wording depends on the selected category. Setting Coupon redraws the
 * whole row including the labels. Setting cat redraws only the labels.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CalraZo
{
    public partial class CouponListCell : UserControl
    {
        private Coupon _coupon;
        private Category _cat;
 
        public CouponListCell()
        {
            InitializeComponent();
        }

        public Coupon Coupon
        {
            get
            {
                return _coupon;
            }
            set
            {
                _coupon = value;
                show(value);
            }
        }

        public Category cat
        {
            get
            {
                return _cat;
            }
            set
            {
                _cat = value;
                show(value);
            }
        }

        public void show(Coupon coupon)
        {
            image.Source = Utils.string2ImageSource(coupon.smallImageUrl);
            titleLabel.Text = coupon.title;
            // Example: three redemption locations show "3店通用".
            businessLabel.Text = coupon.redemptionLocations.Count.ToString() + "店通用";
            timeLabel.Text = coupon.expiresAt;

            // Reapplies the labels for the stored category, so a newly assigned coupon keeps the
            // current tab's wording.
            show(cat);
        }

        public void show(Category cat)
        {
            // A null category maps to 0, which falls to the default branch and gets the same
            // wording as id 1.
            int ctype = cat == null ? 0 : cat.id;
            switch (ctype)
            {
                case 2: // new
                    leftLabel.Text = "已购买";
                    countLabel.Text = "--天";
                    break;

                case 3: // near
                    leftLabel.Text = "距离";
                    countLabel.Text = "--千米";
                    break;

                case 1: // expire
                default:
                    leftLabel.Text = "距过期";
                    countLabel.Text = "--天";
                    break;
            }
        }
    }
}
