/*
 * Exercises the Utils helpers for the f=ios source flag in URLs, for query string parsing and for
 * escaping HTML to ASCII.
 */
using Xunit;

namespace CalraZo.Tests
{
    public class UtilsTests
    {
        /// <summary>
        /// The flag counts only as a whole f=ios parameter, either first or after &amp;; f=iosx, or
        /// no query at all, does not match.
        /// </summary>
        [Theory]
        [InlineData("http://i.cyvaria.com/deal/buy/1?f=ios", true)]
        [InlineData("http://i.cyvaria.com/order/check/2?a=1&f=ios", true)]
        [InlineData("http://i.cyvaria.com/order/check/2?f=iosx", false)]
        [InlineData("http://i.cyvaria.com/order/check/2", false)]
        public void ContainsSourceFlag(string url, bool expected)
        {
            Assert.Equal(expected, Utils.ContainsSourceFlag(url));
        }

        /// <summary>
        /// The flag is joined with ? when the URL has no query and with &amp; after existing
        /// parameters, while a bare trailing ? takes it directly.
        /// </summary>
        [Theory]
        [InlineData("http://i.cyvaria.com/order/check/2", "http://i.cyvaria.com/order/check/2?f=ios")]
        [InlineData("http://i.cyvaria.com/order/check/2?a=1", "http://i.cyvaria.com/order/check/2?a=1&f=ios")]
        [InlineData("http://i.cyvaria.com/order/check/2?", "http://i.cyvaria.com/order/check/2?f=ios")]
        public void AppendSourceFlag(string url, string expected)
        {
            Assert.Equal(expected, Utils.AppendSourceFlag(url));
            Assert.True(Utils.ContainsSourceFlag(Utils.AppendSourceFlag(url)));
        }

        [Fact]
        public void ParseQueryStringDecodesValues()
        {
            // Values are percent-decoded (x%20y becomes "x y"), and a key with nothing after =
            // maps to an empty string.
            var query = Utils.ParseQueryString("out_trade_no=123-4&subject=x%20y&empty=");
            Assert.Equal("123-4", query["out_trade_no"]);
            Assert.Equal("x y", query["subject"]);
            Assert.Equal("", query["empty"]);
            Assert.Equal(3, query.Count);
        }

        [Fact]
        public void ConvertHtmlContentEscapesAllButAscii()
        {
            // Each non-ASCII character becomes a decimal reference to its code point, e.g. U+56E2
            // is 22242 and U+FFE5 is 65509, while ASCII markup such as <p> is kept.
            Assert.Equal("<p>&#22242;&#36141; 5&#65509;</p>", Utils.ConvertHtmlContent("<p>团购 5￥</p>"));
        }
    }
}
