using UIT.Controls.Data;

namespace UIT.Controls.Data {
    /// <summary>
    /// Interface that represents the data provider with parameters
    /// </summary>
    public interface IParametersDataProvider
        : IDataProvider {
        #region PROPERTIES
        /// <summary>
        /// Gets the collection of parameters for the select function.
        /// </summary>
        /// <value>The parameters collection of the select function.</value>
        ParameterCollection SelectParameters { get; }
        /// <summary>
        /// Gets the collection of parameters for the update function.
        /// </summary>
        /// <value>The parameters collection of the update function.</value>
        ParameterCollection UpdateParameters { get; }
        /// <summary>
        /// Gets the collection of parameters for the insert function.
        /// </summary>
        /// <value>The parameters collection of the insert function.</value>
        ParameterCollection InsertParameters { get; }
        /// <summary>
        /// Gets the collection of parameters for the delete function.
        /// </summary>
        /// <value>The parameters collection of the delete function.</value>
        ParameterCollection DeleteParameters { get; }
        #endregion

    }
}
