/*
 * Maps UIT units to Silverlight grid lengths and doubles, both for bindings and for GridRenderer.
 * Percent becomes a star weight, pixels an absolute length, and a pixel value of negative infinity
 * stands for Auto. ConvertBack reverses these, so Auto, pixel and star lengths round-trip.
 */
using System;
using Windows = System.Windows;

namespace UIT.Silverlight.Converters
{
	internal class UnitConverter : System.Windows.Data.IValueConverter
	{
		#region IValueConverter implementation
		
		public object Convert (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null or non-unit value throws.
			Style.Unit unitValue = (UIT.Style.Unit)value;
			
			// An empty unit for a grid length means one star, so it takes the remaining space; for a
			// double it is NaN, an unset size.
			if(targetType == typeof(Windows.GridLength)) {
				if(!unitValue.IsEmpty) return Convert(unitValue);
				else return new System.Windows.GridLength(1, System.Windows.GridUnitType.Star);
			}
			if(targetType == typeof(double)) {
				if(!unitValue.IsEmpty) {
					// Only pixel units give a double, e.g. 12px gives 12; a percent unit throws.
					if(unitValue.Type == UIT.Style.UnitType.Pixel)
						return Convert(unitValue).Value;
					throw new NotSupportedException();
				}
			else return double.NaN;
			}
			// Target types other than GridLength and double throw.
			throw new NotSupportedException();
		}
		
		public static Windows.GridLength Convert(UIT.Style.Unit unit)
		{
			if(unit.Type == UIT.Style.UnitType.Percent) {
				// Star weights are relative: rows of 50% and 50% split the space evenly, as would
				// 1% and 1%.
				return new System.Windows.GridLength(unit.Value, System.Windows.GridUnitType.Star);
			} else if(unit.Type == UIT.Style.UnitType.Pixel) {
				if(unit.Value == Double.NegativeInfinity) return System.Windows.GridLength.Auto;
				return new System.Windows.GridLength(unit.Value);
			} else
			throw new NotSupportedException("unit can only be specified in % or px");
		}

		public object ConvertBack (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if(value is System.Windows.GridLength) {
				Windows.GridLength unit = (System.Windows.GridLength)value;
				switch(unit.GridUnitType) {
				case System.Windows.GridUnitType.Auto:
					// Auto maps back to negative-infinity pixels, the marker Convert reads.
					return new UIT.Style.Unit(Double.NegativeInfinity, UIT.Style.UnitType.Pixel);
				case System.Windows.GridUnitType.Pixel:
					return new UIT.Style.Unit(unit.Value, UIT.Style.UnitType.Pixel);
				case System.Windows.GridUnitType.Star:
					return new UIT.Style.Unit(unit.Value, UIT.Style.UnitType.Percent);
				}
			}
			throw new NotSupportedException();
		}
		#endregion
	}
}
