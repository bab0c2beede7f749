/*
 * An items control that tracks one selected entry among wrappers, each pairing a data item with
 * its view. Selection can be set by item, by view or by wrapper. The item and view setters search
 * Wrappers for the first match, and all three routes end in SelectedWrapper. That setter raises
 * change notifications for all three selection properties.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace UIT.Controls.Data {
    public class SelectableItemsControl : ItemsControl {

        public class ItemWrapper : IContainable<SelectableItemsControl>, INotifyPropertyChanged, IDisposable {
            public ItemWrapper(SelectableItemsControl parent) {
                this.parent = parent;
            }
            private SelectableItemsControl parent;

            public event PropertyChangedEventHandler PropertyChanged;

            public object Item { get; set; }
            
            public IControl View { get; set; }

            public SelectableItemsControl Parent {
                get { return parent; }
                set {
                    parent = value;
                    OnPropertyChanged("Parent");
                }
            }

            private void OnPropertyChanged(String propertyName) {
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            /// <summary>
            /// Dispose only clears the item and view references; the view itself is not disposed.
            /// </summary>
            public void Dispose() {
                View = null;
                Item = null;
            }
        }

        public SelectableItemsControl() {
            Wrappers = new DisposableObservableCollection<SelectableItemsControl, ItemWrapper>(this);
        }

        private ItemWrapper selectedWrapper;

        [System.Xml.Serialization.XmlIgnore]
        public IDisposableObservableCollection<SelectableItemsControl, ItemWrapper> Wrappers { get; private set; }

        public Object SelectedItem {
            get {
                if (selectedWrapper != null) return selectedWrapper.Item;
                else return null;
            }
            set {
                // The comparison is reference equality on object. An item not found in Wrappers
                // sets the selection to null rather than leaving it unchanged.
                SelectedWrapper = Wrappers.FirstOrDefault(v => v.Item == value);
            }
        }

        public IControl SelectedView {
            get {
                if (selectedWrapper != null) return selectedWrapper.View;
                else return null;
            }
            set {
                // Same lookup as SelectedItem, matched by view reference; no match clears the
                // selection.
                SelectedWrapper = Wrappers.FirstOrDefault(v => v.View == value);
            }
        }

        public ItemWrapper SelectedWrapper {
            get { return selectedWrapper; }
            set {
                // The notifications fire even when the same wrapper is assigned again.
                selectedWrapper = value;
                OnPropertyChanged("SelectedWrapper");
                OnPropertyChanged("SelectedItem");
                OnPropertyChanged("SelectedView");
            }
        }

    }
}
