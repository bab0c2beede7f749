namespace UIT.VisualStates {
    /// <summary>
    /// Interface that represents the visual state manager
    /// </summary>
    public interface  IVisualStateManager {
        #region METHODS
        /// <summary>
        /// Changes the state.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="newState">The state name.</param>
        bool ChangeState(UIT.Controls.IControl control, string newState);
       
        #endregion
    }
}
