using System;

namespace UIT.Silverlight.Converters
{
	/// <summary>
	/// Turns a UIT thickness into a Silverlight thickness using the numeric value of each side.
	/// </summary>
	internal class ThicknessConverter : System.Windows.Data.IValueConverter
	{	
		#region IValueConverter implementation
		
		public object Convert (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var tmp = value as UIT.Style.Thickness?;
			// A value that is not a thickness gives null.
			if(tmp != null) {
				UIT.Style.Thickness unitValue = (UIT.Style.Thickness)tmp;
				return new System.Windows.Thickness(unitValue.Left.Value, unitValue.Top.Value, unitValue.Right.Value, unitValue.Bottom.Value);
			}
			return null;
		}

		public object ConvertBack (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException ();
		}
		#endregion
	}
}
