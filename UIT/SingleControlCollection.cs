/*
 * Holds at most one child and reports each change through CollectionChanged, so a single child can
 * stand where an observable list is expected. Add stores the child, sets its Parent to the owner
 * given to the constructor, and raises Add or Replace at index 0, while Remove and Clear empty the
 * slot and raise Remove or Reset. The non-generic IList members cast their argument and forward to
 * the generic ones. Dispose disposes the held child and drops all handlers. The subclasses at the
 * end fix the type arguments for controls in containers, for both this single-item form and the
 * multi-item DisposableObservableCollection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace UIT
{
    public class SingleItemDisposableObservableCollection<TParent, TChild> : IDisposableObservableCollection<TParent, TChild>, IList
        where TChild : IContainable<TParent>, IDisposable
    {
        /// <summary>
        /// Owner assigned as Parent to each non-null child that is added.
        /// </summary>
        TParent parent;
        TChild child;
        /// <summary>
        /// Item whose Add is in progress; a nested Add of the same item, from the Parent setter or
        /// a handler, returns at once instead of recursing.
        /// </summary>
        TChild processingItem;
        public TChild Child { get { return child; } }
        public SingleItemDisposableObservableCollection(TParent parent)
        {
            this.parent = parent;
        }
        public void Add(TChild item)
        {
            // processingItem is default between calls, so adding a null or default item returns
            // here and changes nothing.
            if (EqualityComparer<TChild>.Default.Equals(processingItem, item)) return;
            processingItem = item;
            // A different child held before is reported as replaced.
            TChild old = child;
            child = item;
            if (child != null) child.Parent = parent;
            // Example: holding A, Add(B) raises Replace with new B and old A, while Add(A) when A
            // is already held raises Add again.
            if (CollectionChanged != null) CollectionChanged(this, old == null || EqualityComparer<TChild>.Default.Equals(old, item) ? new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, 0) : new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, old, 0));
            // Reset after the handlers run so the same item can be added again later.
            processingItem = default(TChild);
        }
        public void Clear()
        {
            // Reset is raised while the child is still held, and the child is neither disposed nor
            // detached from its Parent.
            if (CollectionChanged != null) CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            child = default(TChild);
        }
        public bool Contains(TChild item)
        {
            return EqualityComparer<TChild>.Default.Equals(child, item);
        }
        public void CopyTo(TChild[] array, int arrayIndex)
        {
            if (child != null) array[arrayIndex] = child;
        }
        public int Count
        {
            // Empty means the slot equals default(TChild), so the count is 0 or 1.
            get { return Contains(default(TChild)) ? 0 : 1; }
        }
        public bool IsReadOnly
        {
            get { return false; }
        }
        public bool Remove(TChild item)
        {
            if (Contains(item))
            {
                // The slot is cleared before the handlers run, so they see the collection already
                // empty.
                child = default(TChild);
                if (CollectionChanged != null) CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, 0));
                return true;
            }
            return false;
        }
        public IEnumerator<TChild> GetEnumerator()
        {
            // Yields the child, or nothing when the collection is empty.
            if (child != null) yield return child;
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public void Dispose()
        {
            // The held child is disposed with the collection, and no CollectionChanged event is
            // raised here.
            if (child != null) child.Dispose();
            CollectionChanged = null;
            child = default(TChild);
        }
        public int IndexOf(TChild control)
        {
            if (Contains(control)) return 0;
            return -1;
        }
        int IList.Add(object value)
        {
            // A value of another type makes the cast throw.
            Add((TChild)value);
            // The item always ends up at position 0.
            return 0;
        }
        bool IList.Contains(object value)
        {
            return Contains((TChild)value);
        }
        int IList.IndexOf(object value)
        {
            return IndexOf((TChild)value);
        }
        void IList.Insert(int index, object value)
        {
            // Position is fixed at 0, so insertion is unsupported; use Add or the indexer at 0
            // instead.
            throw new NotSupportedException();
        }
        bool IList.IsFixedSize
        {
            get { return true; }
        }
        void IList.Remove(object value)
        {
            Remove((TChild)value);
        }
        void IList.RemoveAt(int index)
        {
            throw new NotSupportedException();
        }
        object IList.this[int index]
        {
            get
            {
                // Index 0 returns the slot even when it is empty, giving the default value instead
                // of throwing.
                if (index == 0) return child;
                throw new IndexOutOfRangeException();
            }
            set
            {
                // Setting index 0 goes through Add, so it sets Parent and raises the same Add or
                // Replace event.
                if (index == 0) ((IList)this).Add(value);
                else throw new IndexOutOfRangeException();
            }
        }
        void ICollection.CopyTo(Array array, int index)
        {
            if (child != null) array.SetValue(child, index);
        }
        bool ICollection.IsSynchronized
        {
            get { return false; }
        }
        object ICollection.SyncRoot
        {
            // The collection itself is the object callers lock on.
            get { return this; }
        }
    }
    /// <summary>
    /// Restricts the single-item collection to controls whose parent is a container, with no change
    /// in behaviour.
    /// </summary>
    public class SingleControlCollection<TContainer, TControl> : SingleItemDisposableObservableCollection<TContainer, TControl>
        where TContainer : Controls.Containers.IContainer where TControl : Controls.IControl, IContainable<TContainer>
    {
        public SingleControlCollection(TContainer parent) : base(parent) { }
    }
    /// <summary>
    /// Multi-item counterpart built on DisposableObservableCollection with the same control and
    /// container constraints.
    /// </summary>
    public class ControlCollection<TContainer, TControl> : DisposableObservableCollection<TContainer, TControl>
        where TContainer : Controls.Containers.IContainer where TControl : Controls.IControl, IContainable<TContainer>
    {
        public ControlCollection(TContainer parent) : base(parent) { }
    }

    /// <summary>
    /// Fixes the container type to IContainer for the single-item form.
    /// </summary>
    public class SingleControlCollection<TControl> : SingleControlCollection<Controls.Containers.IContainer, TControl> where TControl : Controls.IControl,IContainable<Controls.Containers.IContainer>
    {
        public SingleControlCollection(Controls.Containers.IContainer parent) : base(parent) { }
    }

    /// <summary>
    /// Fixes the container type to IContainer for the multi-item form.
    /// </summary>
    public class ControlCollection<TControl> : ControlCollection<Controls.Containers.IContainer,TControl> where TControl: Controls.IControl,IContainable<Controls.Containers.IContainer>
    {
        public ControlCollection(Controls.Containers.IContainer parent) : base(parent) { }
    }

    /// <summary>
    /// Also fixes the child type to IControl, so any control can be held.
    /// </summary>
    public class SingleControlCollection : SingleControlCollection<Controls.IControl>
    {
        public SingleControlCollection(Controls.Containers.IContainer parent) : base(parent) { }
    }

    /// <summary>
    /// Also fixes the child type to IControl for the multi-item form.
    /// </summary>
    public class ControlCollection: ControlCollection<Controls.IControl>
    {
        public ControlCollection(Controls.Containers.IContainer parent) : base(parent) { }
    }
}
