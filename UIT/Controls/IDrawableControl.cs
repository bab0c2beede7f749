using UIT.Style;
using UIT.Controls.Containers;

namespace UIT.Controls {
    /// <summary>
    /// Interface for all drawable controls
    /// </summary>
    public interface IDrawableControl : IControl {

        #region PROPERTIES
        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        Style.Unit Height { get; set; }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        Style.Unit Width { get; set; }

        /// <summary>
        /// Gets or sets the background.
        /// </summary>
        /// <value>The background.</value>
        Style.Brush Background { get; set; }
       
        /// <summary>
        /// Gets or sets the margin.
        /// </summary>
        /// <value>The margin.</value>       
        Style.Thickness Margin { get; set; }

        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        /// <value>The style.</value>
        Style.Style Style { get; set; }
        #endregion

    }
}
