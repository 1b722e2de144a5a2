/*
 * Shows a live countdown to a deal's end time in a TextBlock. start creates a threading Timer that
 * fires immediately and then every second. Each tick runs on a worker thread and is forwarded to
 * the UI thread through the parent's Dispatcher. On the UI thread it writes the hours, minutes and
 * seconds left, or an ended message. Dispose stops the timer, and a later start creates a new one.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using System.Threading;

namespace CalraZo
{
    public class DealLeftTimer
    {
        Deal deal;
        DependencyObject parent;
        TextBlock label;
        Timer timer;

        public Deal Deal
        {
            get
            {
                return deal;
            }
            set
            {
                deal = value;
            }
        }

        public DealLeftTimer(DependencyObject parent, TextBlock label)
        {
            this.parent = parent;
            this.label = label;
        }
        
        /// <summary>
        /// Set in start before the timer exists, so every tick reuses the same delegate.
        /// </summary>
        private Action<Object> timerAction;
        private void onTimer(Object obj)
        {
            parent.Dispatcher.BeginInvoke(timerAction, obj);
        }
        
        private void showLeftTime(Object _obj)
        {
            // With no Deal set, ticks leave the label unchanged.
            if (Deal != null)
            {
                DateTime t2 = Deal.EndAt;
                DateTime t1 = DateTime.Now;
                if (t2 <= t1)
                {
                    label.Text = "团购已结束啦。";
                }
                else
                {
                    TimeSpan ts = t2 - t1;
                    // TotalHours is truncated, so days fold into hours: 1 day 2h 3m 4s left shows
                    // as 26小时3分钟4秒.
                    label.Text = String.Format("{0}小时{1}分钟{2}秒", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
                }
            }
        }
        
        public void start()
        {
            // Calls while a timer is running are ignored, so at most one timer exists per
            // instance.
            if (timer == null)
            {
                timerAction = showLeftTime;
                timer = new Timer(onTimer, null, 0, 1000);
            }
        }

        public void Dispose()
        {
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
        }
    }
}
