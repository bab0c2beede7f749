/*
 * Presents an IDisposableObservableCollection of more derived parent and child types as one of
 * base types, forwarding every call to the wrapped inner list. Typed members cast incoming TChild
 * values to TRealChild before passing them on, while the IList and ICollection members pass
 * untyped values straight through. The constructor subscribes to the inner list's
 * CollectionChanged and re-raises it from the wrapper. Dispose removes that subscription and
 * disposes the inner list, so the wrapper owns it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using UIT.Controls.Containers;

namespace UIT {
    /// <summary>
    /// Definition of a disposable observable collection that wraps another
    /// disposable observable collection of a different type.
    /// </summary>
    /// <typeparam name="TParent">Parent class type that can be a collection of other children</typeparam>
    /// <typeparam name="TChild">Child type of this ObservableCollection</typeparam>

    public class DisposableObservableCollectionWrapper<TParent, TChild, TRealParent, TRealChild>
        : IDisposableObservableCollection<TParent, TChild>
        where TParent : IContainer<TParent, TChild>
        where TChild : IContainable<TParent>, IDisposable
        where TRealParent : TParent
        where TRealChild : TChild, IContainable<TRealParent>, IDisposable {

        /// <summary>
        /// Underlying inner collection.
        /// </summary>
        private IDisposableObservableCollection<TRealParent, TRealChild> innerList;

        /// <summary>
        /// The inner list must be non-null, since its event is subscribed here; the subscription
        /// lasts until Dispose.
        /// </summary>
        public DisposableObservableCollectionWrapper(IDisposableObservableCollection<TRealParent, TRealChild> innerList) {
            this.innerList = innerList;
            this.innerList.CollectionChanged += new NotifyCollectionChangedEventHandler(innerList_CollectionChanged);
        }

        /// <summary>
        /// Re-raises the inner list's change with the wrapper as sender and the same event args, so
        /// listeners see indexes and items exactly as the inner list reported them.
        /// </summary>
        private void innerList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (CollectionChanged != null)
                CollectionChanged(this, e);
        }

        #region ICollection<TChild> Members

        /// <summary>
        /// <seealso cref="ICollection<TChild>.Add(TChild)"/>
        /// </summary>
        public void Add(TChild item) {
            // The runtime cast throws InvalidCastException when item is a TChild that is not a
            // TRealChild; the same holds for Contains, Remove and IndexOf with TChild below.
            this.innerList.Add((TRealChild) ((object) item));
        }

        /// <summary>
        /// <seealso cref="ICollection<TChild>.Clear"/>
        /// </summary>
        public void Clear() {
            ((ICollection<TRealChild>)this.innerList).Clear();
        }
        /// <summary>
        /// <seealso cref="ICollection<TChild>.Contains(TChild)"/>
        /// </summary>
        public bool Contains(TChild item) {
            return this.innerList.Contains((TRealChild)(object)item);
        }

        /// <summary>
        /// <seealso cref="ICollection<TChild>.CopyTo(TChild[], int)"/>
        /// </summary>
        public void CopyTo(TChild[] array, int arrayIndex) {
            // The temporary array is as long as the target and is filled from index 0; the loop
            // then shifts its items so they start at arrayIndex. Example: array length 5 and
            // arrayIndex 2 give array[2], [3], [4] = temp[0], [1], [2].
            TRealChild[] temp = new TRealChild[array.Length];
            this.innerList.CopyTo(temp, 0);

            // Only array.Length minus arrayIndex items are copied; any inner items beyond that
            // count stay in temp and are not copied.
            for (int i = arrayIndex; i < array.Length; i++)
                array[i] = temp[i - arrayIndex];
        }
        /// <summary>
        /// <seealso cref="ICollection<TChild>.Count"/>
        /// </summary>
        public int Count {
            // Count, Clear and IsReadOnly are declared by both ICollection<T> and IList, which the
            // inner interface inherits, so the cast picks the generic member to avoid an ambiguous
            // call.
            get { return ((ICollection<TRealChild>)this.innerList).Count; }
        }

        /// <summary>
        /// <seealso cref="ICollection<TChild>.IsReadOnly"/>
        /// </summary>
        public bool IsReadOnly {
            get { return ((ICollection<TRealChild>)this.innerList).IsReadOnly; }
        }

        /// <summary>
        /// <seealso cref="ICollection<TChild>.Remove(TChild)"/>
        /// </summary>
        public bool Remove(TChild item) {
            // Returning bool binds this to ICollection<T>.Remove rather than the void
            // IList.Remove(object) used further down.
            return this.innerList.Remove((TRealChild) ((object) item));
        }

        #endregion

        #region IEnumerable<TChild> Members

        /// <summary>
        /// <seealso cref="IEnumerable<TChild>.GetEnumerator"/>
        /// </summary>
        public IEnumerator<TChild> GetEnumerator() {
            // The runtime cast relies on the covariance of IEnumerator<out T>, which holds when
            // TRealChild and TChild are reference types.
            return (IEnumerator<TChild>)((object)((IEnumerable<TRealChild>)this.innerList).GetEnumerator());
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// <seealso cref="System.Collections.IEnumerable.GetEnumerator"/>
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() {
            // The non-generic enumerator is the inner generic one, so both enumerators walk the
            // same items.
            return ((IEnumerable<TRealChild>)this.innerList).GetEnumerator();
        }

        #endregion

        #region INotifyCollectionChanged Members

        /// <summary>
        /// <see cref="System.Collections.Specialized.INotifyCollectionChanged.CollectionChanged"/>
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Unsubscribing before disposing means the inner list raises nothing into this wrapper
        /// afterwards.
        /// </summary>
        public void Dispose() {
            this.innerList.CollectionChanged -= new NotifyCollectionChangedEventHandler(innerList_CollectionChanged);
            this.innerList.Dispose();
            // With the field null, any later member call on the wrapper, including a second
            // Dispose, throws NullReferenceException.
            this.innerList = null;
        }
        #endregion

        #region IDisposableObservableCollection<TParent,TChild> Members


        public int IndexOf(TChild control) {
            return this.innerList.IndexOf((TRealChild) ((object)control));
        }

        #endregion


        #region IList Members

        /// <summary>
        /// The IList members from here on hand object values to the inner list with no cast by the
        /// wrapper; Add returns the index the inner list reports.
        /// </summary>
        public int Add(object value) {
            return this.innerList.Add(value);
        }

        public bool Contains(object value) {
            return this.innerList.Contains(value);
        }

        public int IndexOf(object value) {
            return this.innerList.IndexOf(value);
        }

        public void Insert(int index, object value) {
            this.innerList.Insert(index, value);
        }

        public bool IsFixedSize {
            get { return this.innerList.IsFixedSize; }
        }

        public void Remove(object value) {
            this.innerList.Remove(value);
        }

        public void RemoveAt(int index) {
            this.innerList.RemoveAt(index);
        }

        /// <summary>
        /// The indexer gets and sets plain objects, not TChild, as IList requires.
        /// </summary>
        public object this[int index] {
            get {
                return this.innerList[index];
            }
            set {
                this.innerList[index] = value;
            }
        }
    #endregion

        #region ICollection Members

        /// <summary>
        /// Unlike the typed CopyTo, this copies straight into the given array at the given index
        /// through the inner list.
        /// </summary>
        public void CopyTo(Array array, int index) {
            this.innerList.CopyTo(array, index);
        }

        public bool IsSynchronized {
            get { return this.innerList.IsSynchronized; }
        }

        /// <summary>
        /// Locking on this SyncRoot locks the inner list's root, so the wrapper and the inner list
        /// share one lock object.
        /// </summary>
        public object SyncRoot {
            get { return this.innerList.SyncRoot; }
        }

        #endregion
    }

}
