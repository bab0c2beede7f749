using System;

namespace UIT {
    /// <summary>
    /// Interface that represents the lifecycle of UITControls
    /// </summary>
    public interface ISupportLifeCycle {
        #region METHODS
        /// <summary>
        /// Executes this control action before it is initialized.
        /// </summary>
        void OnPreInit();
        /// <summary>
        /// Executes this control action after it is initialized.
        /// </summary>
        void OnPostInit();
        /// <summary>
        /// Event raised when this control is being initialized.
        /// </summary>
        event EventHandler PreInit;
        /// <summary>
        /// Event raised after this control is initialized.
        /// </summary>
        event EventHandler PostInit;
        /// <summary>
        /// Executes this control action before it is loaded.
        /// </summary>
        void OnPreLoad();
        /// <summary>
        /// Executes this control action after it is loaded.
        /// </summary>
        void OnPostLoad();
        /// <summary>
        /// Event raised when this control is being loaded.
        /// </summary>
        event EventHandler PreLoad;
        /// <summary>
        /// Event raised after this control is loaded.
        /// </summary>
        event EventHandler PostLoad;
        #endregion
    }
}
