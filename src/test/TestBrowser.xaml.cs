/*
 * Test page where one button loads the typed text as an absolute URI in the browser. Another reads
 * WebRequestCreator.BrowserHttp by reflection and prints it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Net;
using Microsoft.Phone.Shell;
using CalraZo.res;

namespace CalraZo.test
{
    public partial class TestBrowser : PhoneApplicationPage
    {
        public TestBrowser()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // Text that is not an absolute URI makes the Uri constructor throw.
            browser.Navigate(new Uri(textBox1.Text, UriKind.Absolute));
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void browser_Navigating(object sender, NavigatingEventArgs e)
        {
           
        }

        private void button3_Click(object sender, RoutedEventArgs e)
        {
            
            System.Type type = typeof(System.Net.Browser.WebRequestCreator);
            System.Reflection.PropertyInfo info = type.GetProperty("BrowserHttp");
            Console.WriteLine(info);

            // The property is static, so GetValue takes a null target; the result is printed after
            // a cast to IWebRequestCreate.
            IWebRequestCreate ret = info.GetValue(null, null) as IWebRequestCreate;
            Console.WriteLine(ret);
        }
    }
}
