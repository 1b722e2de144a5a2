/*
 * A page that fills listBox1 with four hard-coded Employees records for data-binding display.
 * Employees exposes name, age, birthplace and description as plain get/set properties for bindings
 * to read.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
namespace CalraZo
{
    public partial class TestBind : PhoneApplicationPage
    {
        public TestBind()
        {
            InitializeComponent();
            List<Employees> ls = new List<Employees>();
            ls.Add(new Employees("tom", 24,"安徽", "Like Programming,Reading,Football"));
            ls.Add(new Employees("amy", 26,"北京", "Like Testing,Dancing,Sports"));
            ls.Add(new Employees("bob", 32, "湖南","Like Smoking,Managing,Sports"));
            ls.Add(new Employees("eve", 35, "湖南","Like Reading,Managing,Sports"));
            listBox1.ItemsSource = ls;
        }
    }
 
    public class Employees
    {
        public string Name
        {
            get;
            set;
        }
        public int Old
        {
            get;
            set;
        }
        public string BirthPlace
        {
            get;
            set;
        }
        public string Selfinfo
        {
            get;
            set;
        }
        /// <summary>
        /// Employees does not implement change notification, so edits made after binding are not
        /// pushed to the list.
        /// </summary>
        public Employees(string name, int old, string birthplace, string selfinfo)
        {
            this.BirthPlace = birthplace;
            this.Name = name;
            this.Old = old;
            this.Selfinfo = selfinfo;
        }
    }


}
