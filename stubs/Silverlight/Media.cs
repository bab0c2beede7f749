// Stand-in for the Silverlight runtime (System.Windows.Media): only the members this project calls.
using System;
using System.Collections.Generic;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }
    }

    public abstract class Brush : DependencyObject
    {
        protected Brush() { Opacity = 1.0; }
        public double Opacity { get; set; }
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush() { }
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public class GradientStop : DependencyObject
    {
        public Color Color { get; set; }
        public double Offset { get; set; }
    }

    public abstract class GradientBrush : Brush
    {
        private readonly List<GradientStop> gradientStops = new List<GradientStop>();
        /// <summary>
        /// GradientStops is a plain list with no setter in this stub, unlike Silverlight, where it
        /// is a settable GradientStopCollection.
        /// </summary>
        public IList<GradientStop> GradientStops { get { return gradientStops; } }
    }

    public class RadialGradientBrush : GradientBrush
    {
        public RadialGradientBrush() { GradientOrigin = new Point(0.5, 0.5); }
        public Point GradientOrigin { get; set; }
    }
}
