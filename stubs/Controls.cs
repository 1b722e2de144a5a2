// Stand-ins for the Silverlight types that DealLeftTimer.cs and barcode.cs touch, for the tests on
// .NET: DependencyObject keeps SetValue's values, its Dispatcher runs BeginInvoke's delegate at once,
// and the controls, shapes and brushes are plain holders of the properties that the app sets.
namespace System.Windows
{
    public class DependencyObject
    {
        private readonly Collections.Generic.Dictionary<DependencyProperty, object> values =
            new Collections.Generic.Dictionary<DependencyProperty, object>();

        public Threading.Dispatcher Dispatcher { get; } = new Threading.Dispatcher();

        public void SetValue(DependencyProperty property, object value)
        {
            values[property] = value;
        }

        public object GetValue(DependencyProperty property)
        {
            // A property that was never set throws KeyNotFoundException here, unlike Silverlight,
            // where GetValue gives the property's default value.
            return values[property];
        }
    }

    public sealed class DependencyProperty
    {
    }

    public class UIElement : DependencyObject
    {
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        public void BeginInvoke(Delegate d, params object[] args)
        {
            d.DynamicInvoke(args);
        }
    }
}

namespace System.Windows.Controls
{
    public class TextBlock : UIElement
    {
        public string Text { get; set; }
    }

    public class Canvas : UIElement
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty();
        public static readonly DependencyProperty TopProperty = new DependencyProperty();

        public double Width { get; set; }
        public double Height { get; set; }
        public Collections.Generic.List<UIElement> Children { get; } = new Collections.Generic.List<UIElement>();
    }
}

namespace System.Windows.Shapes
{
    public class Rectangle : UIElement
    {
        public Media.Brush Fill { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }
}

namespace System.Windows.Media
{
    public class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public struct Color
    {
        public byte A, R, G, B;
    }

    public static class Colors
    {
        public static Color Black { get; } = new Color { A = 255 };
        public static Color White { get; } = new Color { A = 255, R = 255, G = 255, B = 255 };
    }
}

namespace System.Windows.Ink
{
}

namespace System.Windows.Media.Animation
{
}
