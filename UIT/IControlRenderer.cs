using UIT.Controls;

namespace UIT {
    /// <summary>
    /// Base interface for super class of all UIT Control rendering.
    /// </summary>
    public interface IControlRenderer : IRenderer {
        #region METHODS
        /// <summary>
        /// Renders a specific control.
        /// </summary>
        /// <param name="control">The control to render.</param>
        void Render(IControl control);
        #endregion
    }
}

namespace UIT {
    /// <summary>
    /// Renderer of one control type.
    /// </summary>
    public interface IControlRenderer<T> : IControlRenderer, IRenderer<T> {
    }
}
