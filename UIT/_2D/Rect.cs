/*
 * Rect and Matrix are bare field holders for a rectangle and a 2D affine transform; Rect gives its
 * four corners as Points, and Matrix.Transform maps a Point as a row vector times the matrix, plus
 * the offsets.
 */
namespace UIT._2D {
    /// <summary>
    /// A rectangle, as MatrixUtil transforms it.
    /// </summary>
    internal struct Rect {
        internal double _x, _y, _width, _height;

        /// <summary>
        /// Only a negative width counts as empty, so a zero-width rectangle is not empty.
        /// </summary>
        internal bool IsEmpty { get { return _width < 0; } }

        internal Point TopLeft { get { return new Point(_x, _y); } }

        internal Point TopRight { get { return new Point(_x + _width, _y); } }

        internal Point BottomRight { get { return new Point(_x + _width, _y + _height); } }

        internal Point BottomLeft { get { return new Point(_x, _y + _height); } }
    }

    /// <summary>
    /// An affine matrix, as MatrixUtil multiplies it.
    /// </summary>
    internal struct Matrix {
        internal double _m11, _m12, _m21, _m22, _offsetX, _offsetY;
        internal MatrixTypes _type;

        internal Matrix(double m11, double m12, double m21, double m22, double offsetX, double offsetY) {
            _m11 = m11;
            _m12 = m12;
            _m21 = m21;
            _m22 = m22;
            _offsetX = offsetX;
            _offsetY = offsetY;
            _type = MatrixTypes.TRANSFORM_IS_UNKNOWN;
        }

        internal Point Transform(Point point) {
            // For example, m11 = 2, m22 = 1, offsetX = 5 and the rest 0 map (3, 4) to (3·2 + 4·0 +
            // 5, 3·0 + 4·1 + 0) = (11, 4).
            return new Point(point.X * _m11 + point.Y * _m21 + _offsetX, point.X * _m12 + point.Y * _m22 + _offsetY);
        }
    }
}
