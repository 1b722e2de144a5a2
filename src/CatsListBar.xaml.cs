/*
 * A category tab bar that wraps an inner list of hyperlink buttons. It tracks the selected
 * Category and paints the chosen button with brush1 and the others white. It raises Changed
 * whenever the selection changes to a different object. While nothing is selected, each layout
 * pass tries to select the first item automatically. ItemsSource forwards straight to the inner
 * list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace CalraZo
{
    public partial class CatsListBar : UserControl
    {
        /// <summary>
        /// Selection highlight; cats_LayoutUpdated compares backgrounds against it by reference, so
        /// it must stay this one shared instance.
        /// </summary>
        private static Brush brush1 = new SolidColorBrush(Color.FromArgb(255, 128, 128, 240));
        private static Brush brush2 = new SolidColorBrush(Colors.White);
        
        private Category currentCat;
        private CatChangeEventHandler changed;

        public CatsListBar()
        {
            InitializeComponent();
        }

        public Category CurrentCat
        {
            get
            {
                return currentCat;
            }
            set
            {
                // Comparison is by reference, so setting the same category again raises no
                // Changed.
                if (value != currentCat)
                {
                    currentCat = value;
                    changed(this, value);
                }
            }
        }

        private void cats_LayoutUpdated(object sender, EventArgs e)
        {
            // Runs on every layout pass but does nothing once a category is current, so the
            // auto-selection happens only once.
            if (CurrentCat == null)
            {
                System.Collections.IEnumerable _cats = List.ItemsSource;
                if (_cats != null)
                {
                    System.Collections.IEnumerator _enum = _cats.GetEnumerator();
                    if (_enum.MoveNext())
                    {
                        IList<HyperlinkButton> buttons = Utils.GetChildObjects<HyperlinkButton>(List);
                        // Needs at least one generated button; until the list has realised its
                        // items, a later layout pass tries again.
                        if (buttons.Count > 0 && buttons[0].Background != brush1)
                        {
                            buttons[0].Background = brush1;
                            CurrentCat = _enum.Current as Category;
                        }
                    }
                }
            }
        }

        private void cat_Click(object sender, RoutedEventArgs e)
        {
            // 列表元素点击

            HyperlinkButton item = sender as HyperlinkButton;
            
            IList<HyperlinkButton> children = Utils.GetChildObjects<HyperlinkButton>(List);
            // Clears every highlight first, so after the click exactly one button is highlighted.
            foreach (HyperlinkButton child in children)
            {
                child.Background = brush2;
            }
            item.Background = brush1;

            // Each button's Tag carries its Category; a Tag of another type yields null.
            CurrentCat = item.Tag as Category;
        }
        
        public event CatChangeEventHandler Changed
        {
             add
             {
                 // Custom accessors keep the delegate in the private field so the CurrentCat
                 // setter can invoke it directly.
                 changed = (CatChangeEventHandler)Delegate.Combine(changed, value);
             }
             remove
             {
                 changed = (CatChangeEventHandler)Delegate.Remove(changed, value);
             }
        }
        
        // 转发List属性
        
        public System.Collections.IEnumerable ItemsSource
        {
            get
            {
                return List.ItemsSource;
            }
            set
            {
                List.ItemsSource = value;
            }
        }
    }

    /// <summary>
    /// cat is the newly selected category, passed along with the bar that raised it.
    /// </summary>
    public delegate void CatChangeEventHandler(object sender, Category cat);
}
