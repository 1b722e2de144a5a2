/*
 * Page header with two title texts and a right-side hyperlink that each page fills in and wires up
 * itself.
 */
using System.Windows.Controls;
using System.Windows;

namespace CalraZo
{
    public partial class Header1 : UserControl
    {
        public Header1()
        {
            InitializeComponent();
            // The right link starts with empty text, so it shows nothing until RightText or
            // RightLink.Content is set.
            rightLink.Content = "";
        }

        /// <summary>
        /// Writes the same text to both HeaderTitle and PageTitle; the getter reads back
        /// HeaderTitle only.
        /// </summary>
        public string Title
        {
            set
            {
                this.HeaderTitle.Title = PageTitle.Text = value;
            }
            get
            {
                return this.HeaderTitle.Title;
            }
        }

        /// <summary>
        /// Unlike Title, this leaves PageTitle as it is.
        /// </summary>
        public string SubTitle
        {
            set
            {
                this.HeaderTitle.Title = value;
            }
            get
            {
                return this.HeaderTitle.Title;
            }
        }

        public string MainTitle
        {
            set
            {
                this.PageTitle.Text = value;
            }
            get
            {
                return PageTitle.Text;
            }
        }


        /// <summary>
        /// The right link's text.
        /// </summary>
        public string RightText
        {
            set
            {
                this.rightLink.Content = value;
            }
            get
            {
                return this.rightLink.Content as string;
            }
        }

        public HyperlinkButton RightLink
        {
            get {
                return this.rightLink;
            }
        }

        public void MoveRightLinkToTop()
        {
            // Thickness is a struct, so the margin is copied, changed and assigned back; changing
            // the copy alone would not move the link.
            Thickness t = this.RightLink.Margin;
            t.Top = 17;
            this.RightLink.Margin = t;
        }
    }
}
