using UIT.Controls.Containers;
using UIT.Markup;

namespace UIT.Controls.Data {
    /// <summary>
    /// Interface that represents the data consumer
    /// </summary>
    public interface IDataConsumer
        : IControl {
        #region PROPERTIES
        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        /// <value>The data source.</value>
        IDataProvider DataSource { get; set; }
        #endregion
    }
}
