/*
 * User control with an Employees-typed Obj dependency property. Its change callback copies each
 * new value into a field, and the setter writes it to the console.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Net.NetworkInformation;
using System;

namespace CalraZo
{
    public partial class TestControl : UserControl
    {
        public TestControl()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty ObjProperty = DependencyProperty.Register( "Obj", typeof( Employees ), typeof( TestControl ), new PropertyMetadata( null, ObjValuePropertyChanged ) );

        private static void ObjValuePropertyChanged( DependencyObject sender, DependencyPropertyChangedEventArgs e )
        {
            TestControl userControl = ( TestControl )sender;

            var newVal = e.NewValue as Employees;
            userControl.Obj = newVal;
        }

        private Employees obj;
        /// <summary>
        /// Setting Obj in code changes only the field; ObjProperty keeps its own value.
        /// </summary>
        public Employees Obj
        {
            get{
				return obj;
			}
			set {
				obj = value;
				Console.WriteLine( obj );
			}
        }
    }
}
