/*
 * Checks that BaseModel.Parse fills Deal and Order objects from JSON, including nested options,
 * the deal inside an order and the list of redemption locations. It also checks that DealLeftTimer
 * writes the remaining time, or an ended message, into a TextBlock.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CalraZo.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Keys differ in case from the properties they are checked against (endAt vs EndAt,
        /// BUSINESSMAINNAME vs BusinessMainName), and the second location has no phone or
        /// coordinates.
        /// </summary>
        private const string DealJson = @"{""id"":""8001"",""title"":""双人套餐"",""soldQuantity"":120,
            ""endAt"":""2026-12-20T18:30:00"",""BUSINESSMAINNAME"":""老街火锅"",
            ""options"":{""price"":88.5,""value"":168,""isSupportSevenRefund"":1,""isSupportExpireRefund"":0},
            ""redemptionLocations"":[{""name"":""老街火锅"",""address"":""人民路1号"",""phone"":""010-1234"",""lat"":39.9,""lng"":116.4},
                                     {""name"":""老街火锅二店"",""address"":""长安街2号""}]}";

        [Fact]
        public void ParseFillsADealWithItsOptionsAndLocations()
        {
            Deal deal = BaseModel.Parse(JObject.Parse(DealJson), new Deal());

            Assert.Equal("8001", deal.id);
            Assert.Equal(120, deal.soldQuantity);
            Assert.Equal(new DateTime(2026, 12, 20, 18, 30, 0), deal.EndAt);
            Assert.Equal("老街火锅", deal.BusinessMainName);
            Assert.Equal(88.5, deal.options.price);
            Assert.Equal(1, deal.options.isSupportSevenRefund);
            // merchantCount follows the number of redemption locations: 2 here, and 0 for a Deal
            // that was never parsed.
            Assert.Equal(2, deal.merchantCount);
            Assert.Equal(116.4, deal.getRedemptionLocations(0).lng);
            Assert.Equal("长安街2号", deal.getRedemptionLocations(1).address);
            Assert.Equal(0, new Deal().merchantCount);
        }

        [Fact]
        public void ParseFillsAnOrderWithItsDeal()
        {
            var json = JObject.Parse(@"{""count"":2,""amount"":177,""deal"":" + DealJson + "}");
            Order order = BaseModel.Parse(json, new Order());

            Assert.Equal(2, order.count);
            Assert.Equal(177, order.amount);
            Assert.Equal("双人套餐", order.deal.title);
        }

        private static string TimerLabel(DateTime endAt)
        {
            var label = new TextBlock();
            // The timer writes into label; after start the helper waits up to five seconds for
            // non-null text, then disposes the timer so it stops updating before the text is
            // returned.
            var timer = new DealLeftTimer(new DependencyObject(), label) { Deal = new Deal { EndAt = endAt } };
            timer.start();
            Assert.True(SpinWait.SpinUntil(() => label.Text != null, 5000));
            timer.Dispose();
            return label.Text;
        }

        [Fact]
        public void TimerCountsHoursPastADay()
        {
            string text = TimerLabel(DateTime.Now.AddHours(26).AddMinutes(3).AddSeconds(30));
            // 26 hours stay as hours rather than rolling into days; the seconds may read 29
            // because time passes between building endAt and the first tick.
            Assert.Matches("^26小时3分钟(29|30)秒$", text);
        }

        [Fact]
        public void TimerSaysWhenTheDealHasEnded()
        {
            // A deadline one second in the past gives the fixed ended text rather than a negative
            // count.
            Assert.Equal("团购已结束啦。", TimerLabel(DateTime.Now.AddSeconds(-1)));
        }
    }
}
