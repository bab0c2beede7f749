namespace UIT.Animations {
    /// <summary>
    /// Interface that represents a storyboard manager
    /// </summary>
    public interface IStoryBoardManager {
        #region METHODS
        /// <summary>
        /// Starts the specified storyboard.
        /// </summary>
        /// <param name="storyboard">The storyboard.</param>
        void Start(StoryBoard storyboard);
        /// <summary>
        /// Stops the specified storyboard.
        /// </summary>
        /// <param name="storyboard">The storyboard.</param>
        /// <param name="goToEnd">If set to <c>true</c> the storyboard end state will be applied to all its parents.</param>
        void Stop(StoryBoard storyboard, bool goToEnd);
        /// <summary>
        /// Pauses the specified storyboard.
        /// </summary>
        /// <param name="storyboard">The storyboard.</param>
        void Pause(StoryBoard storyboard);
        /// <summary>
        /// Resumes the specified storyboard.
        /// </summary>
        /// <param name="storyboard">The storyboard.</param>
        void Resume(StoryBoard storyboard);
        #endregion
    }
}
