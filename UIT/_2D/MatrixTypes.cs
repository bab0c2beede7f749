using System;

namespace UIT._2D {
    /// <summary>
    /// Flags that describe the kind of transformation held by a matrix.
    /// </summary>
    [Flags]
    internal enum MatrixTypes {
        /// <summary>
        /// The matrix is the identity.
        /// </summary>
        TRANSFORM_IS_IDENTITY = 0,
        /// <summary>
        /// The matrix holds a translation.
        /// </summary>
        TRANSFORM_IS_TRANSLATION = 1,
        /// <summary>
        /// The matrix holds a scaling.
        /// </summary>
        TRANSFORM_IS_SCALING = 2,
        /// <summary>
        /// The matrix holds an arbitrary transformation.
        /// </summary>
        TRANSFORM_IS_UNKNOWN = 4
    }
}
