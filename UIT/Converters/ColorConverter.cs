/*
 * Turns strings into Color values for component-model type conversion, and Color values back into
 * hex text. Strings starting with '#' are parsed as 3, 4, 6 or 8 hex digits; any other string is
 * looked up by name among the public static fields of Colors.
 */
using System;
using System.Reflection;
using UIT.Style;

namespace UIT.Converters
{
    public class ColorConverter : System.ComponentModel.TypeConverter
    {
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
        {
            return
                (sourceType == typeof (string)) ||
                base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, 
                                           System.Globalization.CultureInfo culture, object value)
        {
            // Non-string input goes to the base converter, which rejects types it cannot handle.
            var s = value as string;

            if(s != null)
            {
                return (ColorConverter.FromString(s));
            }

            return (base.ConvertFrom(context, culture, value));
        }

        public static string ToString(Color color)
        {
            // For an unsigned value such as 0xFFAABBCC, the shift pair drops the top byte, giving
            // "#aabbcc"; x6 pads to at least six digits.
            return "#" + ((color.Value << 8) >> 8).ToString("x6");
        }

        internal static Color FromString(string s)
        {
            var components = new byte[4];

            if (s.Length > 0 && s[0] == '#')
            {
                int startIndex = 0;
                int componentSize;
                int index=1;

                // The length picks the digit width and whether alpha is given. #rgb and #rrggbb
                // get alpha 255, while #argb and #aarrggbb supply it; any other length after '#'
                // yields default(Color).
                switch(s.Length)
                {
                    case 4:
                        componentSize = 1;
                        startIndex = 1;
                        break;
                    case 5:
                        componentSize = 1;
                        break;
                    case 7:
                        componentSize = 2;
                        startIndex = 1;
                        break;
                    case 9:
                        componentSize = 2;
                        break;
                    default:
                        return default(Color);
                }

                if (startIndex == 1)
                    components[components.Length - 1] = 255;

                // Bytes fill from the top index down, so on a little-endian machine the value
                // reads as ARGB. For example, "#abc" sets [3]=255, [2]=0xaa, [1]=0xbb and
                // [0]=0xcc, which gives 0xFFAABBCC.
                startIndex = components.Length - 1 - startIndex;
                for (; startIndex >= 0; startIndex--)
                {
                    string chunk = s.Substring(index, componentSize);
                    if (componentSize == 1)
                        chunk = chunk + chunk;
                    // A non-hex digit makes int.Parse throw a FormatException.
                    components[startIndex] = (byte)int.Parse(chunk, System.Globalization.NumberStyles.AllowHexSpecifier);
                    index += componentSize;
                }

                return new Color(BitConverter.ToUInt32(components, 0));
            }

            // A name with no matching field, the empty string included, makes GetField return
            // null, so this line throws.
            return ((Color)typeof(Colors).GetField(s, BindingFlags.Public
                                                            | BindingFlags.Static)
                            .GetValue(null));
        }
    }
}
