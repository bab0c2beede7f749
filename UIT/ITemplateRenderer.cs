using UIT.Controls.Template;
namespace UIT {
    /// <summary>
    /// Base interface for super class of all UIT Control rendering.
    /// </summary>
    public interface ITemplateRenderer : IRenderer {
        #region METHODS
        /// <summary>
        /// Renders a specific control.
        /// </summary>
        /// <param name="control">The control to render.</param>
        void Render(ITemplate control);
        #endregion
    }
}

namespace UIT {
    /// <summary>
    /// Renderer of one template type.
    /// </summary>
    public interface ITemplateRenderer<T> : ITemplateRenderer, IRenderer<T> {
    }
}
