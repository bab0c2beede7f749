using System;
using System.ComponentModel;
using System.Globalization;
using UIT.Style;

namespace UIT.Converters {
    /// <summary>
    /// Converts between Unit and string, and from Unit to double for numeric use.
    /// </summary>
    public class UnitConverter : TypeConverter {
        /// <summary>
        /// Checks whether or not this type converter can convert an object of the given type to the
        /// type of this converter, using the specified context.
        /// </summary>
        /// <param name="context">
        /// An ITypeDescriptorContext that provides a format context.
        /// </param>
        /// <param name="sourceType">
        /// A Type that represents the type you want to convert from.
        /// </param>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Gets a value indicating whether this converter can
        /// convert an object in the given source type to the Unit type using the context.
        /// </summary>
        /// <param name="context">The type descriptor context.</param>
        /// <param name="destinationType">The type being queried for support.</param>
        /// <returns>
        /// <c>true</c> if this object can perform the conversion; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            // Strings and doubles are handled here; any other target type falls back to the base
            // TypeConverter.
            if (destinationType == typeof(string) || destinationType == typeof(double)) {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given object to the Unit type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="culture">The CultureInfo to use as the current culture.</param>
        /// <param name="value">The Object to convert.</param>
        /// <returns>The Unit that represents the converted value.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            // A null input yields null rather than Unit.Empty; only blank text yields Unit.Empty.
            if (value == null) {
                return null;
            }

            string unitText = value as string;
            if (unitText == null) {
                // Non-string input is passed to the base converter, which throws for types it
                // cannot convert.
                return base.ConvertFrom(context, culture, value);
            }
            return FromString(unitText, culture);
        }

        /// <summary>
        /// Converts from the provided value to the type of this converter.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides formatting context.</param>
        /// <param name="culture">
        /// A CultureInfo used as a formatting reference for culture-dependent values.
        /// </param>
        /// <param name="value">The Object to convert.</param>
        /// <param name="destinationType">
        /// The Type to convert to.
        /// </param>
        /// <returns>
        /// The converted value.
        /// </returns>
        public override object ConvertTo(ITypeDescriptorContext context,CultureInfo culture,object value,Type destinationType) {
            if (destinationType == typeof(string)) {
                // An empty Unit becomes null rather than text, so it round-trips back to
                // Unit.Empty through FromString only if the caller maps null to blank text.
                if (value == null || ((Unit)value).IsEmpty) {
                    return null;
                }
                return ((Unit)value).ToString(culture);
            }
            if (destinationType == typeof(double)) {
                // An empty Unit has no meaningful value, so NaN is returned instead of 0; callers
                // must test with double.IsNaN.
                if (((Unit)value).IsEmpty) return double.NaN;
                return ((Unit)value).Value;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Creates a new instance of the Unit class, using the specified text and culture information.
        /// </summary>
        /// <param name="text">A string consisting of a number immediately followed by a unit type.</param>
        /// <param name="culture">The CultureInfo for the text.</param>
        /// <returns>A Unit built from the given text.</returns>
        public static Unit FromString(string text, CultureInfo culture) {
            // Surrounding whitespace is ignored, so "  " gives Unit.Empty instead of a parse
            // error.
            string parseText = text.Trim();
            if (parseText.Length == 0) {
                return Unit.Empty;
            }
            // Without a culture the current culture is used, so decimal separators in the text
            // must match that culture.
            if (culture != null) {
                return Unit.Parse(parseText, culture);
            }
            return Unit.Parse(parseText, CultureInfo.CurrentCulture);
        }
    }
}
