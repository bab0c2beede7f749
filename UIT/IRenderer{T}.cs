using System.Windows;

namespace UIT {
    /// <summary>
    /// Base interface for super class of all UIT Control rendering.
    /// </summary>
    public interface IRenderer<T> {
        #region METHODS
        /// <summary>
        /// Renders a specific control.
        /// </summary>
        /// <param name="control">The control to render.</param>
        void Render(T control);
        #endregion
    }
}
