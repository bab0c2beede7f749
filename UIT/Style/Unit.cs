using System;
using System.ComponentModel;
using System.Globalization;

namespace UIT.Style {
    /// <summary>
    /// Enumerator that defines the unit types.
    /// </summary>
    public enum UnitType {
        /// <summary>
        /// Pixels.
        /// </summary>
        Pixel,
        /// <summary>
        /// Percent of the available space.
        /// </summary>
        Percent
    }

    /// <summary>
    /// A length in pixels or percent; default(Unit) is Empty. Text such as "10", "10px" or "50%"
    /// becomes a Unit through UnitConverter.
    /// </summary>
    [TypeConverter(typeof(UIT.Converters.UnitConverter))]
    public struct Unit : IEquatable<Unit> {
        public static readonly Unit Empty = new Unit();

        private readonly double value;
        private readonly UnitType type;
        private readonly bool isSet;

        public Unit(double value) : this(value, UnitType.Pixel) {
        }

        public Unit(double value, UnitType type) {
            this.value = value;
            this.type = type;
            this.isSet = true;
        }

        public double Value { get { return value; } }

        public UnitType Type { get { return type; } }

        public bool IsEmpty { get { return !isSet; } }

        public static Unit Parse(string s, CultureInfo culture) {
            string text = s.Trim();
            if (text.Length == 0) return Empty;
            UnitType type = UnitType.Pixel;
            if (text.EndsWith("%")) {
                type = UnitType.Percent;
                text = text.Substring(0, text.Length - 1);
            } else if (text.EndsWith("px", StringComparison.OrdinalIgnoreCase)) {
                text = text.Substring(0, text.Length - 2);
            }
            return new Unit(double.Parse(text, NumberStyles.Float, culture), type);
        }

        public override string ToString() {
            return ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Empty gives an empty string; otherwise the value with "px" or "%", as Parse reads it.
        /// </summary>
        public string ToString(CultureInfo culture) {
            if (IsEmpty) return string.Empty;
            return value.ToString(culture) + (type == UnitType.Percent ? "%" : "px");
        }

        public bool Equals(Unit other) {
            return this == other;
        }

        public override bool Equals(object obj) {
            return obj is Unit && this == (Unit)obj;
        }

        public override int GetHashCode() {
            return value.GetHashCode() ^ (int)type ^ (isSet ? 1 : 0);
        }

        public static bool operator ==(Unit u1, Unit u2) {
            return u1.isSet == u2.isSet && u1.type == u2.type && u1.value == u2.value;
        }

        public static bool operator !=(Unit u1, Unit u2) {
            return !(u1 == u2);
        }
    }
}
