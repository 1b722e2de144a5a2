/*
 * Map page that marks the first redemption location of the deal named by the id query value. The
 * constructor adds one layer to the map. The first Loaded places a translucent pin image and a
 * pushpin with the location's name and address; each Loaded then centers the map there at zoom
 * level 12.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Controls.Maps;

namespace CalraZo
{
    public partial class DealMap : PhoneApplicationPage
    {
        MapLayer layer;

        public DealMap()
        {
            InitializeComponent();

            layer = new MapLayer();
            this.map.Children.Add(layer);
        }

        /// <summary>
        /// 大头针
        /// </summary>
        static System.Windows.Media.Imaging.BitmapImage PinImage;
        Pushpin pin;

        /// <summary>
        /// Loads the pin image once and shares it among all instances of the page.
        /// </summary>
        static DealMap()
        {
            PinImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/res/images/map_mark.png", UriKind.Relative));
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            string id = Utils.GetQueryStringValue(this, "id");

            Deal deal = ShareManage.deals[id];
            RedemptionLocations location = deal.getRedemptionLocations(0);
            Pushpin myPin = new Pushpin();
            myPin.Location = new System.Device.Location.GeoCoordinate(location.lat, location.lng);
            myPin.Content = location.name + "（" + location.address + "）";

            // pin keeps the image and pushpin from being added again when Loaded runs a second
            // time; later runs only recenter the map.
            if (this.pin == null)
            {
                Image pinImage = new Image();
                pinImage.Source = PinImage;
                pinImage.Opacity = 0.8;
                pinImage.Stretch = System.Windows.Media.Stretch.None;
                this.layer.AddChild(pinImage, myPin.Location, Microsoft.Phone.Controls.Maps.PositionOrigin.Center);
                this.layer.Children.Add(myPin);
                this.pin = myPin;
            }

            this.map.Center = myPin.Location;
            this.map.ZoomLevel = 12;
        }

        private void HyperlinkButton_Click(object sender, RoutedEventArgs e)
        {
            // Only writes the current zoom level to the console.
            double i = this.map.ZoomLevel;
            System.Console.WriteLine(i);
        }
    }
}
