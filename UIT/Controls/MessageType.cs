using UIT.Events;

namespace UIT.Controls {
    /// <summary>
    /// Enumerator that defines the messge box types.
    /// </summary>
    public enum MessageType {
        /// <summary>
        /// Information.
        /// </summary>
        Information,
        /// <summary>
        /// Warning.
        /// </summary>
        Warning,
        /// <summary>
        /// Error.
        /// </summary>
        Error
    }  
}
