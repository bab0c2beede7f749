using System;
using UIT.Animations;
using UIT.VisualStates;
using System.IO;

namespace UIT {
    /// <summary>
    /// Interface that represents the UIT context
    /// </summary>
    public interface IUitContext {

        #region PROPERTIES

        /// <summary>
        /// Gets the storyboard.
        /// </summary>
        /// <value>The storyboard.</value>
        IStoryBoardManager Storyboard { get; }

        /// <summary>
        /// Gets the visual state.
        /// </summary>
        /// <value>The visual state.</value>
        IVisualStateManager VisualState { get; }

        /// <summary>
        /// Gets the application.
        /// </summary>
        /// <value>The application.</value>
        Application Application { get; }

        /// <summary>
        /// Gets the mode.
        /// </summary>
        /// <value>The mode.</value>
        String Mode { get; }

        /// <summary>
        /// Gets the security context.
        /// </summary>
        /// <value>The security.</value>
        ISecurityContext Security { get; }
        #endregion

        #region METHODS
        /// <summary>
        /// Determines whether the user of the current context is allowed to access the specified resource.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <param name="verb">The operation.</param>
        /// <returns>True if allowed, otherwise False.</returns>
        bool IsAllowed(string resource, string verb);

        /// <summary>
        /// Retrieves a stream associated to a specific uri.
        /// </summary>
        /// <param name="uri">Uniform Resource Identifier associated to a resource.</param>
        /// <returns>A new file stream.</returns>
        Stream GetStream(Uri uri);
        #endregion

        /// <summary>
        /// Attempts to resolve the url of the specified startup URI.
        /// </summary>
        /// <param name="StartupUri">The startup URI.</param>
        /// <returns></returns>
        Uri ResolveUrl(Uri StartupUri);
    }
}
