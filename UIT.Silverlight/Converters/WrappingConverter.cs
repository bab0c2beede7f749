/*
 * Maps a boolean wrap flag to Silverlight text wrapping, true to Wrap and false to NoWrap. The
 * value is cast to bool, so null or any other type throws.
 */
using System;
using System.Windows.Controls;

namespace UIT.Silverlight.Converters
{
	internal class WrappingConverter : System.Windows.Data.IValueConverter
	{
		#region IValueConverter implementation
		public object Convert (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if((bool)value) return System.Windows.TextWrapping.Wrap;
			return System.Windows.TextWrapping.NoWrap;
		}

		public object ConvertBack (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException ();
		}
		#endregion
	}
}
