/*
 * Copies alpha, red, green and blue one to one between UIT style colours and Silverlight colours,
 * in both directions; the static Convert is also used by BrushConverter.
 */
using System;
using Windows = System.Windows;

namespace UIT.Silverlight.Converters
{
	public partial class ColorConverter : System.Windows.Data.IValueConverter
	{
		#region IValueConverter implementation
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The value is cast, so anything but a Silverlight colour throws.
			return ConvertBack((Windows.Media.Color)value);
		}
		#endregion
		
		#region Conversion helpers
		internal static Windows.Media.Color Convert(UIT.Style.Color color)
		{
			Windows.Media.Color res = new Windows.Media.Color();
			res.A = color.Alpha;
			res.R = color.Red;
			res.G = color.Green;
			res.B = color.Blue;
			return res;
		}

		static UIT.Style.Color ConvertBack(Windows.Media.Color color)
		{
			UIT.Style.Color res = new UIT.Style.Color();
			res.Alpha = color.A;
			res.Red = color.R;
			res.Green = color.G;
			res.Blue = color.B;
			return res;
		}
		#endregion
	}
}
