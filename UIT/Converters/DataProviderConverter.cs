/*
 * DataProviderConverter wraps an enumerable value in an EnumerableDataProvider so it can be used
 * where an IDataProvider is expected. ConvertFrom delegates to ConvertTo, so both directions
 * produce the same wrapper.
 */
namespace UIT.Converters
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Collections.Generic;
    using UIT.Converters;
    using UIT.Controls;
    using UIT.Controls.Data;
    using System.Collections;

    public class DataProviderConverter : TypeConverter
    {
        #region Methods *************************************************************************************************************************************************************
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Any type implementing IEnumerable qualifies, including string.
            return typeof(IEnumerable).IsAssignableFrom(sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // The enumerable is wrapped, as ConvertTo does.
            return ConvertTo(context, culture, value, typeof(IDataProvider));
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(IDataProvider);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Null in gives null out rather than an empty provider.
            if (value == null) return null;
            // The destination type is not checked. A non-null value that is not enumerable reaches
            // the constructor as null through the as cast.
            return new EnumerableDataProvider(value as IEnumerable);
        }

        #endregion
    }
}
