/*
 * Checks the converters that turn markup text into style and data values: colors, brushes, units,
 * thicknesses, sizes and data providers. The invariant culture is used except where culture is the
 * point. The last test reaches a converter only through a TypeConverter attribute on a property or
 * a method parameter, without naming it in code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using UIT.Controls.Data;
using UIT.Converters;
using UIT.Style;
using Xunit;

namespace UIT.Tests
{
    public class ConverterTests
    {
        /// <summary>
        /// A fixed culture makes "12.5" and the comma separators parse the same on any machine.
        /// </summary>
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        /// <summary>
        /// Short forms double each hex digit, and a form without an alpha digit gets alpha ff. So
        /// "#8f00" expands to 88 ff 00 00, and "#f00" to ff ff 00 00.
        /// </summary>
        [Theory]
        [InlineData("#f00", 0xffff0000u)]
        [InlineData("#8f00", 0x88ff0000u)]
        [InlineData("#00ff00", 0xff00ff00u)]
        [InlineData("#800000ff", 0x800000ffu)]
        [InlineData("White", 0xffffffffu)]
        public void ColorConverterReadsEveryForm(string text, uint argb)
        {
            Assert.Equal(argb, ((Color)new ColorConverter().ConvertFrom(text)).Value);
        }

        [Fact]
        public void ColorConverterRejectsAnUnknownName()
        {
            Assert.ThrowsAny<Exception>(() => new ColorConverter().ConvertFrom("NoSuchColour"));
        }

        [Fact]
        public void BrushConverterMakesASolidBrush()
        {
            var brush = (SolidColorBrush)new BrushConverter().ConvertFrom("#0000ff");
            Assert.Equal(Colors.Blue.Value, brush.Color.Value);
        }

        [Fact]
        public void UnitsParseAndConvert()
        {
            var converter = new UnitConverter();
            // A bare number and a "px" value are each checked against their own expected Unit.
            // Whitespace-only text yields Unit.Empty, and converting Empty to double yields NaN
            // rather than zero.
            Assert.Equal(new Unit(10), converter.ConvertFrom(null, Invariant, "10"));
            Assert.Equal(new Unit(10, UnitType.Pixel), converter.ConvertFrom(null, Invariant, "10px"));
            Assert.Equal(new Unit(50, UnitType.Percent), converter.ConvertFrom(null, Invariant, "50%"));
            Assert.True(((Unit)converter.ConvertFrom(null, Invariant, "  ")).IsEmpty);
            Assert.True(double.IsNaN((double)converter.ConvertTo(null, Invariant, Unit.Empty, typeof(double))));
            Assert.Equal(12.5, (double)converter.ConvertTo(null, Invariant, new Unit(12.5), typeof(double)));
            // Round trip: ToString with the same culture must produce text that Parse reads back
            // to an equal Unit, percent sign included.
            Unit percent = Unit.Parse("12.5%", Invariant);
            Assert.Equal(percent, Unit.Parse(percent.ToString(Invariant), Invariant));
        }

        [Fact]
        public void ThicknessTakesOneTwoOrFourValues()
        {
            var converter = new ThicknessConverter();
            // One value sets all four sides. Two values repeat as a pair: "4,8" becomes 4,8,4,8.
            // Four values are taken in order, and spaces after the commas are allowed. Three
            // values are a FormatException.
            Assert.Equal(new Thickness(3), converter.ConvertFrom(null, Invariant, "3"));
            Assert.Equal(new Thickness(4, 8, 4, 8), converter.ConvertFrom(null, Invariant, "4,8"));
            Assert.Equal(new Thickness(1, 2, 3, 4), converter.ConvertFrom(null, Invariant, "1,2,3,4"));
            Assert.Equal(new Thickness(1, 2, 3, 4), converter.ConvertFrom(null, Invariant, "1, 2, 3, 4"));
            Assert.Throws<FormatException>(() => converter.ConvertFrom(null, Invariant, "1,2,3"));
            // A culture whose decimal separator is ',' separates the values with ';'.
            Assert.Equal(new Thickness(1.5, 2, 1.5, 2), converter.ConvertFrom(null, new CultureInfo("de-DE"), "1,5;2"));
            // Writing back adds a px suffix to each side and joins them with commas.
            Assert.Equal("1px,2px,3px,4px", converter.ConvertTo(null, Invariant, new Thickness(1, 2, 3, 4), typeof(string)));
        }

        [Fact]
        public void SizeConverterReadsAndWritesText()
        {
            var converter = new SizeConverter();
            // With the invariant culture the comma separates the two numbers and the dot is the
            // decimal point, so "3,4.5" gives height 4.5. It is written back unchanged.
            var size = (UIT._2D.Size)converter.ConvertFrom(null, Invariant, "3,4.5");
            Assert.Equal(4.5, size.Height);
            Assert.Equal("3,4.5", converter.ConvertTo(null, Invariant, size, typeof(string)));
        }

        [Fact]
        public void DataProviderConverterWrapsAList()
        {
            var list = new List<string> { "a" };
            // The provider must hold the very same list instance, not a copy, whether it comes
            // from ConvertTo or ConvertFrom.
            var provider = (EnumerableDataProvider)new DataProviderConverter().ConvertTo(list, typeof(IDataProvider));
            Assert.Same(list, provider.Enumerable);
            Assert.True(new DataProviderConverter().CanConvertFrom(list.GetType()));
            Assert.Same(list, ((EnumerableDataProvider)new DataProviderConverter().ConvertFrom(list)).Enumerable);
        }

        /// <summary>Test helper: a property that names its converter.</summary>
        public class Sized { [TypeConverter(typeof(UnitConverter))] public Unit Size { get; set; } }

        [Fact]
        public void ConverterNamedOnAPropertyOrParameterConvertsFromTheValue()
        {
            // The attribute on Sized.Size makes TypeUtil use UnitConverter, so the string "10px"
            // comes back as a Unit equal to new Unit(10).
            Assert.Equal(new Unit(10), UIT.Utils.TypeUtil.Convert("10px", typeof(Sized).GetProperty("Size")));
            // Measure's width parameter carries a UnitConverter attribute. The text "50%"
            // therefore reaches the method as a percent Unit of 50, and Measure echoes it as
            // "Percent 50".
            var provider = new ObjectDataProvider { TypeName = typeof(Business).AssemblyQualifiedName, SelectMethod = "Measure" };
            provider.SelectParameters.Add(new UIT.Controls.Data.Parameters.Parameter { Name = "width", Value = "50%" });
            Assert.Equal(new object[] { "Percent 50" }, System.Linq.Enumerable.Cast<object>(provider.Select()));
        }
    }
}
