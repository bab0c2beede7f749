using UIT.Controls.Containers;

namespace UIT {
    /// <summary>
    /// Interface that defines a containable
    /// </summary>
    /// <typeparam name="TParent">Typename that represents the container</typeparam>
    public interface IContainable<TParent> {
        /// <summary>
        /// Gets or sets the container.
        /// </summary>
        /// <value>The container that the current container is into.</value>
        TParent Parent { get; set; }        
    }    

    /// <summary>
    /// Interface that represents the containable
    /// </summary>
    public interface IContainable {
        #region PROPERTIES
        /// <summary>
        /// Gets or sets the parent, the container that contains this control.
        /// </summary>
        /// <value>The container that the current control is into.</value>
        IContainer Parent { get; set; }
        #endregion
    }
}
