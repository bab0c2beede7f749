using System;
using System.Security.Principal;

namespace UIT {
    /// <summary>
    /// Interface that represents the security context of the client user environment
    /// </summary>
    public interface ISecurityContext {
        #region PROPERTIES
        /// <summary>
        /// Gets the user security context.
        /// </summary>
        /// <value>The user security context.</value>
        IPrincipal User { get; }
        /// <summary>
        /// Gets the roles of the client user.
        /// </summary>
        /// <value>The roles of the client user.</value>
        String[] Roles { get; }
       #endregion
    }
}
