/*
 * Draws a Code39 barcode for a text onto a canvas as filled rectangles and returns the encoder's
 * human-readable text. The encoded string is read with 't' as a narrow element and 'w' as a wide
 * one three times as wide. A first pass sums these units to fit one unit to the canvas width, and
 * a second pass places the rectangles from left to right.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace CalraZo
{
    public class BarCode
    {
        public static string Draw(Canvas MyCanvas, string text)
        {

            Barcodes Encoder = new Barcodes();

            Encoder.BarcodeType = Barcodes.BarcodeEnum.Code39;
            Encoder.Data = text;
            Encoder.encode();

            string EncodedData = Encoder.EncodedData;
            string HumanText = Encoder.HumanText;

            int totalBarcode = 0;
            for (int i = 0; i < EncodedData.Length; ++i)
            {


                if (EncodedData[i] == 't')
                {
                    totalBarcode += 1;
                }
                else if (EncodedData[i] == 'w')
                {
                    totalBarcode += 3;
                }
            }

            // For example, encoded twt is 1+3+1 = 5 units, so a canvas 200 wide gives 40 per unit.
            // The floor of 1 can make the drawing wider than the canvas.
            float BarcodeWidth = (float)(MyCanvas.Width / totalBarcode);
            if (BarcodeWidth < 1)
            {
                BarcodeWidth = 1;
            }

            double currentLeft = 0;
            // Colour alternates black, white, black starting from the first character. The state
            // flips after every character, including characters other than t or w, which draw
            // nothing.
            int state = 0;

            Brush rect_background;


            for (int i = 0; i < EncodedData.Length; ++i)
            {
                if (state == 0)
                {
                    rect_background = new SolidColorBrush(Colors.Black);
                }
                else
                {
                    rect_background = new SolidColorBrush(Colors.White);
                }

                if (EncodedData[i] == 't')
                {
                    Rectangle r = new Rectangle();
                    r.Fill = rect_background;
                    r.Width = BarcodeWidth;
                    r.Height = MyCanvas.Height;
                    r.SetValue(Canvas.LeftProperty, currentLeft);
                    r.SetValue(Canvas.TopProperty, (double)0);
                    // Rectangles are added to whatever the canvas already holds; nothing is
                    // cleared first.
                    MyCanvas.Children.Add(r);
                    currentLeft += BarcodeWidth;
                }
                else if (EncodedData[i] == 'w')
                {
                    Rectangle r = new Rectangle();
                    r.Fill = rect_background;
                    r.Width = 3 * BarcodeWidth;
                    r.Height = MyCanvas.Height;
                    r.SetValue(Canvas.LeftProperty, currentLeft);
                    r.SetValue(Canvas.TopProperty, (double)0);
                    MyCanvas.Children.Add(r);
                    currentLeft += 3 * BarcodeWidth;
                }



                if (state == 0)
                {
                    state = 1;
                }
                else
                {
                    state = 0;
                }
            }

            return HumanText;
        }

    }
}
