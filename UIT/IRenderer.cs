using System;


namespace UIT {
    /// <summary>
    /// Base interface for super class of all UIT Control rendering.
    /// </summary>
   public interface IRenderer {
        #region PROPERTIES
        /// <summary>
        /// Gets the manager.
        /// </summary>
        /// <value>The manager related with this renderer.</value>
        RendererManager Manager { get; }
        #endregion

        #region METHODS
        /// <summary>
        /// Initializes the specified manager.
        /// </summary>
        /// <param name="manager">The manager.</param>
        /// <param name="userObject">Object</param>        
        void Initialize (RendererManager manager, object userObject);
        #endregion
    }
    
}
