namespace UIT.Converters
{
   using System;
   using System.ComponentModel;
   using System.Globalization;
   using System.Windows.Markup;

   using _2D = UIT._2D;

   /// <summary>
   /// Converts between strings and _2D.Size. Any other case goes to the base TypeConverter.
   /// </summary>
   public sealed class SizeConverter : TypeConverter
   {
#region Constructors

      public SizeConverter()
      {
      }

#endregion

#region Methods

      /// <summary>
      /// Returns true if the Type can be converted to type of Size.
      /// This method is called by the XAML parser.
      /// </summary>
      /// <param name="context">Context</param>
      /// <param name="sourceType">Source Type</param>
      public override bool CanConvertFrom(
         ITypeDescriptorContext context,
         Type sourceType)
      {
         return sourceType == typeof(string) ? true : base.CanConvertFrom(context, sourceType);
      }

      /// <summary>
      /// Returns true if the Size can be converted to a destinationType.
      /// This method is called by the XAML parser.
      /// </summary>
      /// <param name="context">Context</param>
      /// <param name="destinationType">Destination Type</param>
      public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
      {
         return destinationType == typeof(string) ? true : base.CanConvertTo(context, destinationType);
      }

      /// <summary>
      /// Attempt to convert to a Size from the given object
      /// This method is called by the XAML parser.
      /// </summary>
      /// <param name="context">Context</param>
      public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
      {
         if (value is string)
         {
            // The culture argument is not used when parsing.
            return _2D.Size.Parse((string)value);
         }
         return base.ConvertFrom(context, culture, value);
      }

      /// <summary>
      /// Convert a Size object to an instance of a destinationType object
      /// This method is called by the XAML parser.
      /// </summary>
      /// <param name="context">Context</param>
      public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
      {
         // A null destinationType, or a value that is not a Size, falls through to the base class.
         if (destinationType != null && value is _2D.Size)
         {
            _2D.Size s = (_2D.Size)value;

            if (destinationType == typeof(string))
            {
               // The culture is applied on output even though parsing ignores it.
               return s.ConvertToString(null, culture);
            }
         }
         return base.ConvertTo(context, culture, value, destinationType);
      }

#endregion
   }
}
