using System;

namespace UIT.Utils {
    /// <summary>
    /// Comparisons of doubles with a tolerance for rounding errors.
    /// </summary>
    public static class DoubleUtil {
        private const double Epsilon = 2.2204460492503131e-016;

        public static bool IsNaN(double value) {
            return double.IsNaN(value);
        }

        public static bool IsZero(double value) {
            return Math.Abs(value) < 10.0 * Epsilon;
        }

        /// <summary>
        /// True when the values differ by less than a tolerance relative to their size.
        /// </summary>
        public static bool AreClose(double value1, double value2) {
            if (value1 == value2) return true;
            double tolerance = (Math.Abs(value1) + Math.Abs(value2) + 10.0) * Epsilon;
            double delta = value1 - value2;
            return -tolerance < delta && tolerance > delta;
        }
    }
}
