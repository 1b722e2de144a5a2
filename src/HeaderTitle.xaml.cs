/*
 * Header control whose Title reads and writes ApplicationTitle.Text directly, so no title is kept
 * apart from that text element.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace CalraZo
{
    public partial class HeaderTitle : UserControl
    {
        public HeaderTitle()
        {
            InitializeComponent();
        }

        public string Title
        {
            get
            {
                return ApplicationTitle.Text;
            }
            set
            {
                ApplicationTitle.Text = value;
            }
        }
    }
}
