using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using UIT.Controls.Containers;


namespace UIT {
    /// <summary>
    /// Abstract definition of a disposable observable collection.
    /// </summary>
    /// <typeparam name="TParent">Parent class type that can be a collection of other children</typeparam>
    /// <typeparam name="TChild">Child type of this ObservableCollection</typeparam>
    public interface IDisposableObservableCollection<out TParent, TChild>
        : ICollection<TChild>, INotifyCollectionChanged, IDisposable, IList
        where TChild : IContainable<TParent>, IDisposable{
        /// <summary>
        /// Searches for a specific control on the collection.
        /// </summary>
        /// <param name="control">Control to search.</param>
        /// <returns>Index of the found control, otherwise -1.</returns>
        int IndexOf(TChild control);
    }
}
