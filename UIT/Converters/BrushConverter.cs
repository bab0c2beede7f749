/*
 * BrushConverter turns strings into solid color brushes through ColorConverter and turns brushes
 * back into color strings. Input that is not a string falls through to the base TypeConverter.
 */
namespace UIT.Converters
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows;
    using System.Linq;
    using UIT.Style;

    public class BrushConverter : TypeConverter
    {
        #region Methods *************************************************************************************************************************************************************
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (!(value is string)) return base.ConvertFrom(context, culture, value);

            return new SolidColorBrush(ColorConverter.FromString((string)value));
        }

        public static string ToString(Brush brush)
        {
            if (brush is SolidColorBrush)
                return ColorConverter.ToString(((SolidColorBrush)brush).Color);

            // A gradient is reduced to the color of its last stop, so stops red then blue give the
            // string for blue. An empty stop list makes Last throw.
            if (brush is GradientColorBrush)
                return ColorConverter.ToString(((GradientColorBrush)brush).GradientStops.Last().Color);

            // Any other brush type, and null, yield null.
            return null;
        }
        #endregion
    }
}
