using System;

namespace nAcl.UIT {
    /// <summary>
    /// Interface that represents the resource that can have acl
    /// </summary>
    public interface IAclDependent {
        #region PROPERTIES
        /// <summary>
        /// Gets the acl resource.
        /// </summary>
        /// <value>The acl resource.</value>
        String AclResource { get; set; }
        #endregion
    }
}
