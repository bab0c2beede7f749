/*
 * Size holds a width and a height and turns them to and from the text "width,height": Parse always
 * reads invariant-culture numbers, while ConvertToString formats both with the format and provider
 * it is given.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using UIT.Converters;

namespace UIT._2D {
    /// <summary>
    /// A width and a height, written "width,height".
    /// </summary>
    [TypeConverter(typeof(SizeConverter))]
    public struct Size {
        public Size(double width, double height) : this() {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }

        public double Height { get; set; }

        public static Size Parse(string source) {
            string[] parts = source.Split(',');
            // Exactly one comma is needed: "3,4" gives width 3 and height 4, while "3" or "1,2,3"
            // throws FormatException.
            if (parts.Length != 2) throw new FormatException("Invalid size " + source);
            return new Size(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
        }

        public string ConvertToString(string format, IFormatProvider provider) {
            return Width.ToString(format, provider) + "," + Height.ToString(format, provider);
        }
    }
}
