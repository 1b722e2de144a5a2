using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace CalraZo
{
    /// <summary>
    /// Base of the converters that app.xaml creates; they convert one way only.
    /// </summary>
    public abstract class OneWayConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// A stream to the image it holds.
    /// </summary>
    public class Stream2ImageSource : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Stream stream = value as Stream;
            if (stream == null)
                return null;
            BitmapImage image = new BitmapImage();
            image.SetSource(stream);
            return image;
        }
    }

    /// <summary>
    /// An address to its image.
    /// </summary>
    public class String2Image : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Utils.string2ImageSource(value as string);
        }
    }

    /// <summary>
    /// Text to a relative or absolute Uri.
    /// </summary>
    public class String2ImageUri : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? null : new Uri(value.ToString(), UriKind.RelativeOrAbsolute);
        }
    }

    /// <summary>
    /// A category's name to its bundled image, "/images/cats/&lt;name&gt;.png".
    /// </summary>
    public class Cat2CacheImageUri : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new Uri("/images/cats/" + value + ".png", UriKind.Relative);
        }
    }
}
