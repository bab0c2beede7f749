using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace UIT.Silverlight.Converters
{
    class ColorConverter : IValueConverter
    {

        public static Color Convert(Style.Color color)
        {
            // Channels are passed in alpha, red, green, blue order, as FromArgb expects.
            return Color.FromArgb(color.Alpha,color.Red,color.Green,color.Blue);
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only Color and Brush targets are converted; any other target type yields null.
            if(targetType==typeof(Color))
                return Convert((Style.Color)value);
            else if(targetType==typeof(Brush))
                return new SolidColorBrush(Convert((Style.Color)value));
            else
                return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
