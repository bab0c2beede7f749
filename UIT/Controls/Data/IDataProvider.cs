using System;
using System.Collections;
using System.ComponentModel;
using UIT.Converters;

namespace UIT.Controls.Data {
    /// <summary>
    /// Interface that represents the data provider
    /// </summary>
    [TypeConverter(typeof(DataProviderConverter))]
    public interface IDataProvider 
        : IEnumerable, IDisposable, IContainable<IControl> {
        #region PROPERTIES
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        String Id { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance can select data.
        /// </summary>
        /// <value><c>true</c> if this instance can select; otherwise, <c>false</c>.</value>
        bool CanSelect { get; }
       
        /// <summary>
        /// Gets a value indicating whether this instance can insert data.
        /// </summary>
        /// <value><c>true</c> if this instance can insert; otherwise, <c>false</c>.</value>
        bool CanInsert { get; }
        
        /// <summary>
        /// Gets a value indicating whether this instance can delete data.
        /// </summary>
        /// <value><c>true</c> if this instance can delete; otherwise, <c>false</c>.</value>
        bool CanDelete { get; }
        
        /// <summary>
        /// Gets a value indicating whether this instance can update data.
        /// </summary>
        /// <value><c>true</c> if this instance can update; otherwise, <c>false</c>.</value>
        bool CanUpdate { get; }
        #endregion
        #region METHODS
        /// <summary>
        /// Selects the data from the data provider.
        /// </summary>
        /// <returns></returns>
        IEnumerable Select();
        /// <summary>
        /// Updates the data in the data provider.
        /// </summary>
        void Update();
        /// <summary>
        /// Inserts the data in the data provider.
        /// </summary>
        void Insert();
        /// <summary>
        /// Deletes the data in the data provider.
        /// </summary>
        void Delete();
        #endregion
    }    
}
