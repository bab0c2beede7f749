using System.ComponentModel;

namespace UIT {
    /// <summary>
    ///  Interface that represents the data context container
    /// </summary>
    public interface IDataContext : INotifyPropertyChanged {
        #region PROPERTIES

        /// <summary>
        /// Gets or sets the data context.
        /// </summary>
        /// <value>The data context.</value>
        object DataContext { get; set; }

        #endregion
    }
}
