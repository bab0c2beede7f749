/*
 * Converts a UIT thickness into a Silverlight Thickness side by side, using each side's numeric
 * Value whatever its unit type.
 */
using System;

namespace UIT.Silverlight.Converters
{
	internal class ThicknessConverter : System.Windows.Data.IValueConverter
	{	
		#region IValueConverter implementation
		
		public object Convert (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if(value is UIT.Style.Thickness) {
				UIT.Style.Thickness thickness = (UIT.Style.Thickness)value;
				// Left, top, right, bottom order matches the Silverlight constructor.
				return new System.Windows.Thickness(thickness.Left.Value, thickness.Top.Value, thickness.Right.Value, thickness.Bottom.Value);
			}
			// Any other value, including null, gives null.
			return null;
		}

		public object ConvertBack (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException ();
		}
		#endregion
	}
}
