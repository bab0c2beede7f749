using System;

namespace UIT.Notifications {
    /// <summary>
    /// Enumerator that defines the notification type.
    /// </summary>
    public enum NotificationTypes {
        /// <summary>
        /// Information notification type.
        /// </summary>
        Information,
        /// <summary>
        /// Warning notification type.
        /// </summary>
        Warning,
        /// <summary>
        /// Error notification type.
        /// </summary>
        Error
    }

    /// <summary>
    /// Interface that represents a notification.
    /// </summary>
    public interface INotification {

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>        
        String Description { get; }       

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        String Title { get; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        NotificationTypes Type { get; }

        /// <summary>
        /// Gets a value indicating whether this notification requires explicit dismiss.
        /// </summary>
        /// <value>
        /// <c>true</c> if this notification requires explicit dismiss; otherwise, <c>false</c>.
        /// </value>
        bool RequiresExplicitDismiss { get; }
    }
}
