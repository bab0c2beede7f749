/*
 * Converts between Thickness and its text form. Text is split on the culture's list separator and
 * on spaces into one, two or four units, which are parsed by UnitConverter. In the other
 * direction, the four sides are joined with the same separator. Numbers and Unit values become
 * uniform thicknesses.
 */
namespace UIT.Converters
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Text;
    using UIT.Style;
    using UIT.Utils;

    public class ThicknessConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext typeDescriptorContext, Type sourceType)
        {
            // Only numeric type codes and String are accepted here. ConvertFrom also takes Unit
            // values when it is called directly.
            switch (System.Type.GetTypeCode(sourceType))
            {
                case System.TypeCode.UInt16:
                case System.TypeCode.UInt32:
                case System.TypeCode.UInt64:
                case System.TypeCode.Int16:
                case System.TypeCode.Int32:
                case System.TypeCode.Int64:
                case System.TypeCode.Single:
                case System.TypeCode.Double:
                case System.TypeCode.Decimal:
                case System.TypeCode.String:
                    return true;
                default:
                    return false;
            }
        }


        public override bool CanConvertTo(ITypeDescriptorContext typeDescriptorContext, Type destinationType)
        {
            return destinationType == typeof(string);
        }


        public override object ConvertFrom(ITypeDescriptorContext typeDescriptorContext, CultureInfo cultureInfo, object source)
        {
            string stringSource = source as string;
            if (stringSource != null)
            {
                return FromString(stringSource, cultureInfo);
            }
            else if (source is Unit)
            {
                // A single Unit is applied to all four sides.
                return new Thickness((Unit)source);
            }
            else
            {
                if (source is double)
                {
                    return new Thickness((double)source);
                }
                else
                {
                    return new Thickness(Convert.ToDouble(source, cultureInfo));
                }
            }
        }


        public override object ConvertTo(ITypeDescriptorContext typeDescriptorContext, CultureInfo cultureInfo, object value, Type destinationType)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (null == destinationType)
            {
                throw new ArgumentNullException("destinationType");
            }

            Thickness thickness;
            // Only Thickness values convert, and only to string. Every other case throws instead
            // of calling the base converter.
            if (!(value is Thickness))
            {
                throw new ArgumentException(string.Format("UnexpectedParameterType {0}. Parameter type expected {1}", value.GetType(), typeof(Thickness)), "value");
            }

            thickness = (Thickness)value;

            if (destinationType == typeof(string))
            {
                return ThicknessConverter.ToString(thickness, cultureInfo);
            }

            throw new ArgumentException(string.Format("CannotConvertType {0} to {1}", typeof(Thickness), destinationType.FullName));
        }

        static internal string ToString(double l, CultureInfo cultureInfo)
        {
            // NaN stands for an automatic length and is written as "Auto".
            if (DoubleUtil.IsNaN(l))
            {
                return "Auto";
            }

            return Convert.ToString(l, cultureInfo);
        }

        static internal string ToString(Thickness th, CultureInfo cultureInfo)
        {
            // A thickness whose sides are all zero gives null, not "0,0,0,0".
            if (th.IsZero) return null;

            char separator = GetSeparator(cultureInfo);

            StringBuilder sb = new StringBuilder(64);
            // Each side is appended through its own ToString, so cultureInfo only decides the
            // separator.
            sb.Append(th.Left);
            sb.Append(separator);
            sb.Append(th.Top);
            sb.Append(separator);
            sb.Append(th.Right);
            sb.Append(separator);
            sb.Append(th.Bottom);
            return sb.ToString();
        }

        private static char GetSeparator(CultureInfo cultureInfo)
        {
            char listSeparator = ',';

            NumberFormatInfo numberFormat = NumberFormatInfo.GetInstance(cultureInfo);

            // Cultures that use a comma as the decimal separator, such as de-DE ("1,5"), switch
            // the list separator to ';'. This keeps "1,5;2" from being read as three values.
            if (numberFormat.NumberDecimalSeparator.Length > 0 && listSeparator == numberFormat.NumberDecimalSeparator[0])
            {
                listSeparator = ';';
            }

            return listSeparator;
        }

        static internal Thickness FromString(string s, CultureInfo cultureInfo)
        {
            // Consecutive delimiters produce no empty pieces. For example, "1, 2" splits into "1"
            // and "2".
            string[] split = s.Split(new char[] { GetSeparator(cultureInfo), ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Unit[] res = new Unit[4];
            int i = 0;
            // i ends as the number of pieces parsed. If there are more than four, it is set to 5
            // so that the switch below rejects the string.
            for (; i < split.Length; i++)
            {
                if (i >= 4)
                {
                    i = 5;
                    break;
                }
                res[i] = UnitConverter.FromString(split[i], cultureInfo);
            }

            switch (i)
            {
                case 1:
                    // One value sets all four sides.
                    return new Thickness(res[0]);
                case 2:
                    // Two values mean horizontal and then vertical. For example, "1 2" gives left
                    // = right = 1 and top = bottom = 2.
                    return new Thickness(res[0], res[1], res[0], res[1]);
                case 4:
                    return new Thickness(res[0], res[1], res[2], res[3]);
                default:
                    // Zero, three or more than four pieces end up here. An empty string, for
                    // example, leaves i at 0.
                    throw new FormatException(string.Format("InvalidStringThickness {0}", s));
            }
        }
    }
}
