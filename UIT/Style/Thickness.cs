/*
 * Holds a four-sided Unit thickness in a mutable struct that raises PropertyChanged whenever a
 * side setter runs. Equality compares sides exactly but treats two NaN values as equal. IsClose
 * compares the numeric values with a tolerance through DoubleUtil. Text conversion goes through
 * ThicknessConverter, which is also the struct's TypeConverter. Because it is a value type, each
 * assignment copies the struct, and a side set on one copy raises the event only for that copy's
 * handlers.
 */
namespace UIT.Style
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using UIT.Converters;
    using UIT.Utils;

    [TypeConverter(typeof(ThicknessConverter))]
    public struct Thickness : IEquatable<Thickness>, INotifyPropertyChanged
    {
        private Unit _Left, _Top, _Right, _Bottom;

        #region Public Methods

        /// <summary>
        /// Only each side's Value is checked and its UnitType is ignored.
        /// </summary>
        public bool IsZero
        {
            get
            {
                return DoubleUtil.IsZero(this.Left.Value) && DoubleUtil.IsZero(this.Top.Value) && DoubleUtil.IsZero(this.Right.Value) && DoubleUtil.IsZero(this.Bottom.Value);
            }
        }

        public bool IsUniform
        {
            get
            {
                // Left is compared with each of the other three sides, using DoubleUtil's
                // tolerance.
                return DoubleUtil.AreClose(this.Left.Value, this.Top.Value) && DoubleUtil.AreClose(this.Left.Value, this.Right.Value) && DoubleUtil.AreClose(this.Left.Value, this.Bottom.Value);
            }
        }

        public Unit Left
        {
            get
            {
                return _Left;
            }
            set
            {
                // The event fires after the new value is stored, so handlers see the updated side.
                _Left = value;
                OnPropertyChanged("Left");
            }
        }

        public Unit Top
        {
            get
            {
                return _Top;
            }
            set
            {
                _Top = value;
                OnPropertyChanged("Top");
            }
        }

        public Unit Right
        {
            get
            {
                return _Right;
            }
            set
            {
                _Right = value;
                OnPropertyChanged("Right");
            }
        }

        public Unit Bottom
        {
            get
            {
                return _Bottom;
            }
            set
            {
                _Bottom = value;
                OnPropertyChanged("Bottom");
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// A single length is wrapped in a Unit and applied to all four sides.
        /// </summary>
        public Thickness(double uniformLength) : this(new Unit(uniformLength))
        {
        }

        public Thickness(double left, double top, double right, double bottom) : this(new Unit(left), new Unit(top), new Unit(right), new Unit(bottom))
        {
        }

        public Thickness(Unit uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength)
        {
        }

        public Thickness(Unit left, Unit top, Unit right, Unit bottom)
        {
            this._Left = left;
            this._Top = top;
            this._Right = right;
            this._Bottom = bottom;
            // A struct constructor must assign every field, including the event's backing field,
            // before it returns.
            PropertyChanged = null;
        }

        #endregion

        #region Object Methods

        public override bool Equals(object obj)
        {
            if (obj is Thickness)
            {
                Thickness that = (Thickness)obj;
                return this == that;
            }
            return false;
        }

        public bool Equals(Thickness thickness)
        {
            return this == thickness;
        }

        public override int GetHashCode()
        {
            // XOR lets equal sides cancel out. For example, Thickness(1, 2, 1, 2) XORs a, b, a, b,
            // which hashes to 0.
            return this._Left.GetHashCode() ^ this._Top.GetHashCode() ^ this._Right.GetHashCode() ^ this._Bottom.GetHashCode();
        }

        public override string ToString()
        {
            // The text uses the invariant culture. A zero thickness gives null, because
            // ThicknessConverter.ToString returns null for IsZero.
            return this.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region Internal methods

        internal string ToString(CultureInfo cultureInfo)
        {
            return ThicknessConverter.ToString(this, cultureInfo);
        }

        internal bool IsValid(bool allowNegative, bool allowNaN, bool allowPositiveInfinity, bool allowNegativeInfinity)
        {
            // Each flag turns off one check. For example, Thickness(-1) fails unless allowNegative
            // is true. Percent units are rejected whatever the flags are.
            return (allowNegative || (this.Left.Value >= 0 && this.Right.Value >= 0 && this.Top.Value >= 0 && this.Bottom.Value >= 0)) &&
                (allowNaN || !(DoubleUtil.IsNaN(this.Left.Value) || DoubleUtil.IsNaN(this.Right.Value) || DoubleUtil.IsNaN(this.Top.Value) || DoubleUtil.IsNaN(this.Bottom.Value))) &&
                (allowPositiveInfinity || (!double.IsPositiveInfinity(this.Left.Value) && !double.IsPositiveInfinity(this.Right.Value) && !double.IsPositiveInfinity(this.Top.Value) && !double.IsPositiveInfinity(this.Bottom.Value))) &&
                (allowNegativeInfinity || (!double.IsNegativeInfinity(this.Left.Value) && !double.IsNegativeInfinity(this.Right.Value) && !double.IsNegativeInfinity(this.Top.Value) && !double.IsNegativeInfinity(this.Bottom.Value))) &&
                (this.Left.Type != UnitType.Percent) && (this.Top.Type != UnitType.Percent) && (this.Right.Type != UnitType.Percent) && (this.Bottom.Type != UnitType.Percent);
        }

        internal bool IsClose(Thickness thickness)
        {
            // Unlike ==, this compares only the Values within DoubleUtil's tolerance and ignores
            // UnitType.
            return DoubleUtil.AreClose(this.Left.Value, thickness.Left.Value) &&
                DoubleUtil.AreClose(this.Top.Value, thickness.Top.Value) &&
                DoubleUtil.AreClose(this.Right.Value, thickness.Right.Value) &&
                DoubleUtil.AreClose(this.Bottom.Value, thickness.Bottom.Value);
        }

        internal static bool AreClose(Thickness thickness0, Thickness thickness1)
        {
            return thickness0.IsClose(thickness1);
        }

        #endregion

        #region Operators

        public static bool operator ==(Thickness t1, Thickness t2)
        {
            // A side matches when its Units compare equal or when both Values are NaN. As a
            // result, Thickness(double.NaN) == Thickness(double.NaN) holds even though NaN != NaN
            // as a double.
            return (t1._Left == t2._Left || (DoubleUtil.IsNaN(t1._Left.Value) && DoubleUtil.IsNaN(t2._Left.Value))) &&
                      (t1._Top == t2._Top || (DoubleUtil.IsNaN(t1._Top.Value) && DoubleUtil.IsNaN(t2._Top.Value))) &&
                      (t1._Right == t2._Right || (DoubleUtil.IsNaN(t1._Right.Value) && DoubleUtil.IsNaN(t2._Right.Value))) &&
                      (t1._Bottom == t2._Bottom || (DoubleUtil.IsNaN(t1._Bottom.Value) && DoubleUtil.IsNaN(t2._Bottom.Value)));
        }

        public static bool operator !=(Thickness t1, Thickness t2)
        {
            return !(t1 == t2);
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The check skips raising the event when no handler is attached to this copy.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
