/*
 * Applies 2D affine transforms to rectangles and matrices in place, passing both by ref and
 * writing their private fields directly. Each method first reads the matrix _type flags to take a
 * shortcut for identity, pure translation or scaling, and falls back to full affine math for the
 * unknown kind. The flag updates in these methods never add the translation flag to an unknown
 * matrix, so the exact checks against TRANSFORM_IS_UNKNOWN stay valid on later calls.
 */
using System;
using UIT._2D;

namespace UIT.Utils {
    /// <summary>
    /// Class used to perform matrix utilites
    /// </summary>
    internal static class MatrixUtil {
        #region METHODS
#region Matrix handling
        
        /// <summary>
        /// Function that transforms a 2d rectangle using a 2d matrix
        /// </summary>
        /// <param name="rect">Rectangle that will be transformed</param>
        /// <param name="matrix">Matrix that will be used in the transformation of the rectangle</param>
        internal static void TransformRect(ref Rect rect, ref Matrix matrix) {
            // An empty rectangle is left unchanged whatever the matrix.
            if (rect.IsEmpty) {
                return;
            }
            MatrixTypes type = matrix._type;
            if (type == MatrixTypes.TRANSFORM_IS_IDENTITY) {
                return;
            }
            // Scaling multiplies position and size by the diagonal; a negative factor gives a
            // negative size, which the next steps make positive by moving the origin. Example: x
            // 10, width 5, m11 -2 gives x -20, width -10, then x -30, width 10, covering -30 to
            // -20.
            if ((type & MatrixTypes.TRANSFORM_IS_SCALING) != 0) {
                rect._x = rect._x * matrix._m11;
                rect._y = rect._y * matrix._m22;
                rect._width = rect._width * matrix._m11;
                rect._height = rect._height * matrix._m22;
                if (rect._width < 0.0) {
                    rect._x += rect._width;
                    rect._width = -rect._width;
                }
                if (rect._height < 0.0) {
                    rect._y += rect._height;
                    rect._height = -rect._height;
                }
            }
            // Translation is added after scaling, so the offsets themselves are not scaled.
            if ((type & MatrixTypes.TRANSFORM_IS_TRANSLATION) != 0) {
                rect._x += matrix._offsetX;
                rect._y += matrix._offsetY;
            }
            // The exact comparison matches only a matrix carrying no other flag; its four corners
            // are transformed and their bounding box becomes the result, so rotation or shear
            // yields the smallest axis-aligned rectangle holding them.
            if (type == MatrixTypes.TRANSFORM_IS_UNKNOWN) {
                Point point = matrix.Transform(rect.TopLeft);
                Point point2 = matrix.Transform(rect.TopRight);
                Point point3 = matrix.Transform(rect.BottomRight);
                Point point4 = matrix.Transform(rect.BottomLeft);
                rect._x = Math.Min(Math.Min(point.X, point2.X), Math.Min(point3.X, point4.X));
                rect._y = Math.Min(Math.Min(point.Y, point2.Y), Math.Min(point3.Y, point4.Y));
                rect._width = Math.Max(Math.Max(point.X, point2.X), Math.Max(point3.X, point4.X)) - rect._x;
                rect._height = Math.Max(Math.Max(point.Y, point2.Y), Math.Max(point3.Y, point4.Y)) - rect._y;
            }
        }

        /// <summary>
        /// Function that multiplies two matrixes and returns the result.
        /// </summary>
        /// <param name="matrix1">Matrix that will be multiplied and returned with the multiplication result.</param>
        /// <param name="matrix2">matrix that will be multiplied with the 'matrix1'.</param>
        internal static void MultiplyMatrix(ref Matrix matrix1, ref Matrix matrix2) {
            // matrix1 receives matrix1 times matrix2, with matrix1 applied first and matrix2
            // second, as the offset terms of the general product below show.
            MatrixTypes type = matrix1._type;
            MatrixTypes type2 = matrix2._type;
            if (type2 == MatrixTypes.TRANSFORM_IS_IDENTITY) {
                return;
            }
            if (type == MatrixTypes.TRANSFORM_IS_IDENTITY) {
                matrix1 = matrix2;
                return;
            }
            // Appending a pure translation only shifts the offset; an unknown matrix keeps its
            // lone unknown flag.
            if (type2 == MatrixTypes.TRANSFORM_IS_TRANSLATION) {
                matrix1._offsetX = matrix1._offsetX + matrix2._offsetX;
                matrix1._offsetY = matrix1._offsetY + matrix2._offsetY;
                if (type != MatrixTypes.TRANSFORM_IS_UNKNOWN) {
                    matrix1._type |= MatrixTypes.TRANSFORM_IS_TRANSLATION;
                }
                return;
            }
            // A translation followed by matrix2 takes matrix2's linear part, with the old offset
            // run through matrix2. Example: offset (1, 2), then scales 2 and 3 with offset (5, 0),
            // gives offset (7, 6).
            if (type == MatrixTypes.TRANSFORM_IS_TRANSLATION) {
                double offx = matrix1._offsetX;
                double offy = matrix1._offsetY;

                matrix1 = matrix2;
                matrix1._offsetX = offx * matrix2._m11 + offy * matrix2._m21 + matrix2._offsetX;
                matrix1._offsetY = offx * matrix2._m12 + offy * matrix2._m22 + matrix2._offsetY;

                // The result is marked scaling plus translation whenever matrix2 is not unknown.
                if (type2 != MatrixTypes.TRANSFORM_IS_UNKNOWN) {
                    matrix1._type = (MatrixTypes.TRANSFORM_IS_TRANSLATION | MatrixTypes.TRANSFORM_IS_SCALING);
                } else {
                    matrix1._type = MatrixTypes.TRANSFORM_IS_UNKNOWN;
                }
                return;
            }
            // Packs both flag values into one key, matrix1 in the upper four bits. Example:
            // scaling (2) then scaling plus translation (3) gives 2 << 4 | 3 = 35.
            int num = (int)type << 4 | (int)type2;
            switch (num) {
                // Two scalings multiply their diagonals; neither carries an offset.
                case 34:
                matrix1._m11 = matrix1._m11 * matrix2._m11;
                matrix1._m22 = matrix1._m22 * matrix2._m22;
                return;
                // matrix1 carries no translation, so matrix2's offset is taken as it stands.
                case 35:
                matrix1._m11 = matrix1._m11 * matrix2._m11;
                matrix1._m22 = matrix1._m22 * matrix2._m22;
                matrix1._offsetX = matrix2._offsetX;
                matrix1._offsetY = matrix2._offsetY;
                matrix1._type = (MatrixTypes.TRANSFORM_IS_TRANSLATION | MatrixTypes.TRANSFORM_IS_SCALING);
                return;
            }
            // Scaling plus translation followed by scaling: the existing offset is scaled as well.
            if (num == 50) {
                matrix1._m11 = matrix1._m11 * matrix2._m11;
                matrix1._m22 = matrix1._m22 * matrix2._m22;
                matrix1._offsetX = matrix1._offsetX * matrix2._m11;
                matrix1._offsetY = matrix1._offsetY * matrix2._m22;
                return;
            }
            // Both carry scaling and translation: the old offset is scaled by matrix2, then
            // matrix2's offset is added.
            if (num == 51) {
                matrix1._m11 = matrix1._m11 * matrix2._m11;
                matrix1._m22 = matrix1._m22 * matrix2._m22;
                matrix1._offsetX = matrix2._m11 * matrix1._offsetX + matrix2._offsetX;
                matrix1._offsetY = matrix2._m22 * matrix1._offsetY + matrix2._offsetY;
                return;
            }
            // These keys cover every remaining pairing of flag values 2, 3 and 4, each involving
            // unknown; any other value leaves matrix1 unchanged.
            if (num != 36 && num != 52 && num != 66 && num != 67 && num != 68) {
                return;
            }
            // The full affine product: the 2 by 2 linear parts are multiplied, and matrix1's
            // offset is transformed by matrix2 and shifted by matrix2's offset.
            matrix1 = new Matrix(matrix1._m11 * matrix2._m11 + matrix1._m12 * matrix2._m21, matrix1._m11 * matrix2._m12 + matrix1._m12 * matrix2._m22, matrix1._m21 * matrix2._m11 + matrix1._m22 * matrix2._m21, matrix1._m21 * matrix2._m12 + matrix1._m22 * matrix2._m22, matrix1._offsetX * matrix2._m11 + matrix1._offsetY * matrix2._m21 + matrix2._offsetX, matrix1._offsetX * matrix2._m12 + matrix1._offsetY * matrix2._m22 + matrix2._offsetY);

        }

        /// <summary>
        /// Sets the prepend offset to the Matrix. This is the matrix which
        /// is applied to points and vectors upon entry to this Matrix prior
        /// to the actual transformation.
        /// </summary>
        /// <param name="matrix">The matrix to prepend to the offset.</param>
        /// <param name="offsetX">The horizontal prepended offset.</param>
        /// <param name="offsetY">The vertical prepended offset.</param>
        internal static void PrependOffset(ref Matrix matrix, double offsetX, double offsetY) {          
            // Prepending to the identity gives a pure translation by the given offset, with its
            // type set explicitly.
            if (matrix._type == MatrixTypes.TRANSFORM_IS_IDENTITY) {
                matrix = new Matrix(1, 0, 0, 1, offsetX, offsetY);
                matrix._type = MatrixTypes.TRANSFORM_IS_TRANSLATION;
                return;
            }
            // The prepended offset passes through the linear part before being added. Example: m11
            // 2, m22 3, others zero, prepending (1, 1) adds (2, 3) to the offset.
            matrix._offsetX = matrix._offsetX + (matrix._m11 * offsetX + matrix._m21 * offsetY);
            matrix._offsetY = matrix._offsetY + (matrix._m12 * offsetX + matrix._m22 * offsetY);
            // An unknown matrix keeps its lone flag, so TransformRect and MultiplyMatrix still
            // handle it with full math.
            if (matrix._type != MatrixTypes.TRANSFORM_IS_UNKNOWN) {
                matrix._type |= MatrixTypes.TRANSFORM_IS_TRANSLATION;
            }
        }
        #endregion
        #endregion
    }
}
