/*
 * Shared named color constants in ARGB form, with alpha in the top byte.
 */
using UIT.Converters;

namespace UIT.Style
{
    public static class Colors
    {
			
				public static readonly Color Black = new Color(0xff000000u);
				public static readonly Color Red = new Color(0xffff0000u);
                public static readonly Color Green = new Color(0xff00ff00u);
                public static readonly Color Blue = new Color(0xff0000ffu);
				public static readonly Color White = new Color(0xffffffffu);
				/// <summary>
				/// Transparent has zero alpha but white color bits, so it is not equal to Empty,
				/// which is zero in every byte.
				/// </summary>
				public static readonly Color Transparent =  new Color(0x00ffffffu);
				public static readonly Color Empty = new Color(0x00000000u);
		
    }
}
