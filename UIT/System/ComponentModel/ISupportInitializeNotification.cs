// ISupportInitialize.cs

namespace System.ComponentModel {
    
/// <summary>
/// Extends ISupportInitialize to provide ability to raise an event when 
/// initialization is complete.
/// </summary>

    public interface ISupportInitializeNotification : ISupportInitialize {
        /// <summary>
        /// Indicates whether object has been initialized.
        /// </summary>
       bool IsInitialized { get; }
 
        /// <summary>
        /// Used to determine if component is Initialized
        /// </summary>
        event EventHandler Initialized;

    }
}
