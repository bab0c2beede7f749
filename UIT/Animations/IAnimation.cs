using System;
using System.Xml.Serialization;
using UIT.Utils;

namespace UIT.Animations {
    /// <summary>
    /// Interface of an animation
    /// </summary>
    public interface IAnimation : IContainable<StoryBoard>, IDisposable {
        #region PROPERTIES
        /// <summary>
        /// Gets or sets the duration of the animation.
        /// </summary>
        /// <value>The duration.</value>
        TimeSpan Duration {get; set;}
        #endregion

        #region EVENTS
        /// <summary>
        /// Event thats occurs when about to start this animation.
        /// </summary>
        event EventHandler Starting;
        /// <summary>
        /// Event raised when this animation has started.
        /// </summary>
        event EventHandler Started;
        /// <summary>
        /// Event raised when this animation has ended.
        /// </summary>
        event EventHandler Finished;
        #endregion

    }
}
