/*
 * Converts a UIT style color to a platform Color, or to a solid brush for a Brush target; other
 * targets yield null. The value must be a style color.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace UIT.Silverlight.Converters
{
    partial class ColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(targetType==typeof(Color))
                return Convert((Style.Color)value);
            else if(targetType==typeof(Brush))
                return new SolidColorBrush(Convert((Style.Color)value));
            else
                return null;
        }
    }
}
