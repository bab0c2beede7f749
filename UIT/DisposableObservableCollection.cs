using System;
using System.Collections.ObjectModel;

namespace UIT {
    /// <summary>
    /// Observable collection whose children get the parent as their Parent; the many-item twin of
    /// SingleItemDisposableObservableCollection.
    /// </summary>
    public class DisposableObservableCollection<TParent, TChild> : ObservableCollection<TChild>, IDisposableObservableCollection<TParent, TChild>
        where TChild : IContainable<TParent>, IDisposable {
        private TParent parent;

        public DisposableObservableCollection(TParent parent) {
            this.parent = parent;
        }

        /// <summary>
        /// A child that is already in the collection is not added again, so a child whose Parent
        /// setter adds it back returns here.
        /// </summary>
        protected override void InsertItem(int index, TChild item) {
            if (Contains(item)) return;
            base.InsertItem(index, item);
            if (item != null && !Equals(item.Parent, parent)) item.Parent = parent;
        }

        public void Dispose() {
            foreach (TChild child in this)
                if (child != null) child.Dispose();
        }
    }
}
