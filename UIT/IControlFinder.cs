using UIT.Controls;

namespace UIT {
    /// <summary>
    /// Base interface for UIT Control finder
    /// </summary>
    public interface IControlFinder {
        #region METHODS
        /// <summary>
        /// Finds a specific control by its 'Name' in the given control.
        /// </summary>
        /// <param name="Name">Name/Id of the control.</param>
        /// <param name="controlToSearchFrom">Control that will be searched.</param>
        /// <returns>The founded control.</returns>
        IControl Find(string Name, IControl controlToSearchFrom);        
        #endregion
    }
}
