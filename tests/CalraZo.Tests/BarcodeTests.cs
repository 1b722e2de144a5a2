/*
 * Checks, on the stub Canvas, that BarCode.Draw lays one rectangle per element of the Code 39
 * string, black and white in turn and edge to edge across the canvas width. It also checks that
 * Barcodes.encode wraps the data in start and stop stars, with a narrow gap on each side.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Xunit;

namespace CalraZo.Tests
{
    public class BarcodeTests
    {
        [Fact]
        public void DrawPutsOneRectanglePerElementEdgeToEdge()
        {
            var canvas = new Canvas { Width = 440, Height = 120 };
            Assert.Equal("*20261214*", BarCode.Draw(canvas, "20261214"));

            // Ten characters of 15 units each (six narrow, three wide) and nine narrow gaps.
            var bars = canvas.Children.Cast<Rectangle>().ToList();
            Assert.Equal(10 * 9 + 9, bars.Count);
            // In narrow units, 10 characters of 15 plus 9 gaps make 159, so narrow is 440 / 159 ≈
            // 2.767; it is compared as a float, and wide is three times that.
            float narrow = (float)(440.0 / (10 * 15 + 9));
            double left = 0;
            for (int i = 0; i < bars.Count; i++)
            {
                // The 99 elements alternate from a bar, so even indexes are black bars and odd
                // indexes are white spaces.
                Assert.Equal(i % 2 == 0 ? Colors.Black : Colors.White, ((SolidColorBrush)bars[i].Fill).Color);
                Assert.True(bars[i].Width == narrow || bars[i].Width == 3 * narrow);
                Assert.Equal(120, bars[i].Height);
                Assert.Equal(left, (double)bars[i].GetValue(Canvas.LeftProperty));
                Assert.Equal(0.0, (double)bars[i].GetValue(Canvas.TopProperty));
                left += bars[i].Width;
            }
            // Rounded to three places, the widths add back up to the canvas width.
            Assert.Equal(440, left, 3);
            string start = string.Concat(bars.Take(9).Select(b => b.Width == narrow ? 'n' : 'w'));
            // The first character is the start star "twttwtwtt", written here with n for narrow.
            Assert.Equal("nwnnwnwnn", start);
        }

        [Theory]
        [InlineData("0", "tttwwtwtt")]
        [InlineData("7", "tttwttwtw")]
        [InlineData("A", "wttttwttw")]
        [InlineData("Q", "ttttttwww")]
        [InlineData("Z", "twwtwtttt")]
        [InlineData("-", "twttttwtw")]
        [InlineData(" ", "twwtttwtt")]
        [InlineData("$", "twtwtwttt")]
        [InlineData("%", "tttwtwtwt")]
        public void EncodesTheCode39Table(string data, string pattern)
        {
            var encoder = new Barcodes { BarcodeType = Barcodes.BarcodeEnum.Code39, Data = data };
            encoder.encode();
            const string star = "twttwtwtt";
            // encode puts one narrow 't' gap between the data character and the star on each side.
            Assert.Equal(star + "t" + pattern + "t" + star, encoder.EncodedData);
        }
    }
}
