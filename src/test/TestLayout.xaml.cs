/*
 * Test page that only loads its layout from XAML; its hyperlink click handler is wired but does
 * nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using CalraZo.res;

namespace CalraZo.test
{
    public partial class TestLayout : PhoneApplicationPage
    {
        public TestLayout()
        {
            InitializeComponent();
        }
        
        private void hyperlinkButton1_Click(object sender, Object e)
        {

        }
    }
}
