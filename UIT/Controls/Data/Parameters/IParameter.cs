using System;

namespace UIT.Controls.Data.Parameters {
    /// <summary>
    /// Interface that represents the base parameter definition
    /// </summary>
    public interface IParameter : IDisposable, IContainable<IDataProvider> {
        #region PROPERTIES

        /// <summary>
        /// Gets the parameter value.
        /// </summary>
        /// <value>The parameter value.</value>
        object Value { get; }

        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        /// <value>The name of the parameter.</value>
        string Name { get; set; }

        #endregion

        #region EVENTS
        /// <summary>
        /// Event raised when the parameter changes.
        /// </summary>
        event EventHandler ParameterChanged;
        #endregion
    }
}
