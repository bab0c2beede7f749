/*
 * Turns a UIT style brush into a Silverlight brush for bindings. Convert tries the solid-colour
 * overload, then the radial-gradient one. Each overload gets null from the failed cast and returns
 * null, so the first non-null result wins. Colours go through ColorConverter.Convert.
 */
using System;

using UIT.Silverlight.Renderers;

namespace UIT.Silverlight.Converters
{
	public class BrushConverter : System.Windows.Data.IValueConverter
	{
		/// <summary>
		/// Returned for a value that is not a UIT brush, such as null.
		/// </summary>
		System.Windows.Media.Brush defaultValue;
		
		#region IValueConverter implementation
		public BrushConverter (System.Windows.Media.Brush defaultValue)
		{
			this.defaultValue = defaultValue;
		}
		
		public object Convert (object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var brush = value as UIT.Style.Brush;
			if(brush == null) return defaultValue;

			var result = Convert (brush as UIT.Style.SolidColorBrush);
			if(result != null) return result;
			
			result = Convert(brush as UIT.Style.RadialGradientBrush);
			if (result != null) return result;
			
			// Any other brush type throws.
			throw new NotSupportedException();
		}

		private System.Windows.Media.Brush Convert(UIT.Style.RadialGradientBrush brush)
		{
			if (brush == null) return null;
			System.Windows.Media.RadialGradientBrush result = new System.Windows.Media.RadialGradientBrush();
			// Only the origin and stops are copied; other gradient settings keep Silverlight
			// defaults.
			result.GradientOrigin = new System.Windows.Point(brush.GradientOrigin.X, brush.GradientOrigin.Y);
			foreach (var stop in brush.GradientStops)
			{
				result.GradientStops.Add(new System.Windows.Media.GradientStop() { Color = ColorConverter.Convert(stop.Color), Offset = stop.Offset });
			}
			return result;
		}

		private System.Windows.Media.Brush Convert(UIT.Style.SolidColorBrush brush)
		{
			if (brush == null) return null;
			System.Windows.Media.SolidColorBrush result = new System.Windows.Media.SolidColorBrush();
			// UIT opacity is on a 0 to 100 scale: 50 becomes 0.5.
			result.Opacity = brush.Opacity * 0.01;
			result.Color = ColorConverter.Convert(brush.Color);

			return result;
		}

		public object ConvertBack (object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException ();
		}
		#endregion
	}
}
