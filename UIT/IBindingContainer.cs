using UIT.Markup;

namespace UIT {
    /// <summary>
    /// Interface that represents the binding container
    /// </summary>
    public interface IBindingContainer {
        #region METHODS
        /// <summary>
        /// Get the binding,
        /// </summary>
        Binding GetBinding(string propertyName);
        /// <summary>
        /// Set the binding
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="binding"></param>
        void SetBinding(string propertyName, Binding binding);
        /// <summary>
        /// Remove the binding
        /// </summary>
        /// <param name="propertyName"></param>
        bool RemoveBinding(string propertyName);
        #endregion
    }    
}
