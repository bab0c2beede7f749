/*
 * Control is the abstract base for all controls. It carries id, style key, enabled and visible
 * flags, metadata, events, key bindings and named bindings. The data context flows down the tree:
 * setting it raises a change that first pushes the value into every child of a container.
 * Attaching to a Parent copies the parent's context and adds this control to the parent's
 * Children. Lifecycle hooks raise PreInit, PostInit, PreLoad and PostLoad, with PostLoad firing at
 * most once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using UIT.Events;
using System.Runtime.CompilerServices;
using UIT.Events.Keyboard;
using UIT.Controls.Containers;
using IContainer = UIT.Controls.Containers.IContainer;
using UIT.Markup;
using nAcl.UIT;
using System.Xml.Serialization;

namespace UIT.Controls {
    public abstract class Control : IControl {
        /// <summary>
        /// Events and KeyCommandBindings are created only here and have private setters, so callers
        /// get them ready to use.
        /// </summary>
        public Control() {
            this.Events = new Events.Events();
            this.KeyCommandBindings = new List<KeyCommandBinding>();
        }

        #region IControl Members
        private string _Id;
        public string Id {
            get { return _Id; }
            set { _Id = value; }
        }

        private string _StyleKey;
        public string StyleKey {
            get { return _StyleKey; }
            set { _StyleKey = value; }
        }

        private object dataContext;
        public virtual object DataContext {
            get {
                return this.dataContext;
            }
            // A new value is accepted only when there is no parent or the context was not marked
            // manual. Example: parent context A, child sets B, so manuallySet becomes (A != null
            // && A != B), which is true. Later tunnelled A values are then ignored and the child
            // keeps B. A context set while unparented marks manuallySet true, so it survives a
            // later attach. The comparison is by reference.
            set {
                if (Parent == null || !manuallySet) {
                    this.dataContext = value;
                    this.manuallySet = Parent == null || (Parent.DataContext != null && Parent.DataContext != this.dataContext);
                    OnPropertyChanged("DataContext");
                }
            }
        }

        /// <summary>
        /// Each non-null child goes through its own DataContext setter, which raises its own change
        /// and tunnels further. A change therefore reaches every descendant not marked manual. The
        /// cast assumes any control reporting IsContainer implements IContainer.
        /// </summary>
        private void TunnelDataContextChanged() {
            if (IsContainer) {
                var panel = (IContainer)this;
                if (panel.Children == null) return;
                foreach (IControl c in panel.Children) {
                    if (c != null)
                        c.DataContext = this.DataContext;
                }
            }
        }

        private IDisposableObservableCollection<IControl, UIT.VisualStates.VisualState> visualStates;
        /// <summary>
        /// Explicit Children for the visual-state container forwards to VisualStates, whose getter
        /// creates the collection, owned by this control, on first access.
        /// </summary>
        IDisposableObservableCollection<IControl, UIT.VisualStates.VisualState> UIT.Controls.Containers.IContainer<IControl, UIT.VisualStates.VisualState>.Children {
            get {
                return this.VisualStates;
            }
        }

        public IDisposableObservableCollection<IControl, UIT.VisualStates.VisualState> VisualStates {
            get {
                if (this.visualStates == null) this.visualStates = new DisposableObservableCollection<IControl, UIT.VisualStates.VisualState>(this);
                return this.visualStates;
            }
        }
        #endregion

        /// <summary>
        /// This parameter legitimately determins if the DataContext was manually set after a control is instantiated.
        /// The rule of thumb is this:
        /// 1.	If:  DataContext is set and no Parent is present...then the DataContext was manually set.
        /// 2.	Else if:  DataContext and Parent are both null...then the DataContext still has not been set (implicitly, or explicitly).
        /// 3.	Else if:  They are both set, but fail to equal one another, then the DataContext was manually set.
        /// 4.	Else:  If Parent's DataContext is set and is NOT NULL..then the dataContext is equal to Parent's DataContext.
        /// </summary>
        private bool manuallySet = false;


        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged(String propertyName) {
            // For DataContext, children are updated before this control's own subscribers hear of
            // the change.
            if (propertyName == "DataContext") TunnelDataContextChanged();
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        [XmlIgnore]
        public IContainer Parent {
            get { return this.parent; }
            // The order matters. The control leaves the old parent's Children, stores the new
            // parent and raises PreLoad. Then, for a non-null parent, it copies the parent's
            // context before joining its Children, and raises PostLoad. Assigning null only
            // detaches. Assigning the same parent removes and re-adds.
            set {
                if (this.parent != null)
                    this.parent.Children.Remove(this);

                this.parent = value;
                OnPreLoad();
                if (this.parent != null) {
                    this.DataContext = this.parent.DataContext;
                    this.parent.Children.Add(this);
                    OnPostLoad();
                }

                OnPropertyChanged("Parent");
            }
        }

        protected IContainer parent;

        private bool isEnabled;
        public bool IsEnabled {
            get { return isEnabled; }
            // Raises a change on every assignment, even when the value is unchanged; the default
            // is false, as with IsVisible.
            set {
                isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        private bool isVisible;
        public bool IsVisible {
            get { return isVisible; }
            set {
                isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }


        public abstract bool IsContainer { get; }

        public abstract ControlType Type { get; }

        #region ISupportInitializeNotification Members
        public event EventHandler Initialized;

        private bool _isInitialized;
        public bool IsInitialized {
            get { return _isInitialized; }
            private set { _isInitialized = value; }
        }
        #endregion

        #region ISupportInitialize Members
        public void BeginInit() {
            this.Initializing = true;
        }

        /// <summary>
        /// Initializing is true only between BeginInit and EndInit. Each EndInit call marks the
        /// control initialized and raises Initialized again.
        /// </summary>
        public void EndInit() {
            this.Initializing = false;
            this.IsInitialized = true;
            if (Initialized != null)
                Initialized(this, EventArgs.Empty);
        }

        private bool _initializing;
        protected bool Initializing {
            get { return _initializing; }
            private set { _initializing = value; }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Derived controls override this and call base first. Bindings are disposed before the
        /// dictionary is emptied, so later GetBinding calls return null.
        /// </summary>
        public virtual void Dispose() {
            // Clearing the event drops references to subscribers; the registered bindings let go
            // of their sources.
            Initialized = null;
            this.Metadata = null;
            foreach (Binding binding in bindings.Values) binding.Dispose();
            bindings.Clear();
        }
        #endregion

        private Object _Metadata;
        public object Metadata {
            get { return _Metadata; }
            set { _Metadata = value; }
        }

        /// <summary>
        /// Determines whether this instance is drawable.
        /// </summary>
        public virtual bool IsDrawable {
            get { return false; }
        }

        #region IActive Members
        private Events.Events _Events;
        public Events.Events Events {
            get { return _Events; }
            private set { _Events = value; }
        }

        private List<KeyCommandBinding> _KeyCommandBindings;
        public List<KeyCommandBinding> KeyCommandBindings {
            get { return _KeyCommandBindings; }
            private set { _KeyCommandBindings = value; }
        }
        #endregion

        private int? _TabIndex;
        public int? TabIndex {
            get { return _TabIndex; }
            set {
                _TabIndex = value;
            }
        }

        #region IBindingContainer Members
        private Dictionary<string, Binding> bindings = new Dictionary<string, Binding>();
        /// <summary>
        /// Returns null when no binding is registered under the name.
        /// </summary>
        public Binding GetBinding(string propertyName) {
            Binding b;
            bindings.TryGetValue(propertyName, out b);
            return b;
        }

        /// <summary>
        /// Replacing an existing binding disposes the old one before the new one is stored.
        /// </summary>
        public void SetBinding(string propertyName, Binding binding) {
            Binding b = GetBinding(propertyName);
            if (b != null)
                b.Dispose();
            bindings[propertyName] = binding;
        }

        /// <summary>
        /// Returns false when nothing is registered; otherwise it disposes the binding, removes it
        /// and reports the removal result.
        /// </summary>
        public bool RemoveBinding(string propertyName) {
            Binding b = GetBinding(propertyName);
            if (b == null) return false;
            else {
                b.Dispose();
                return bindings.Remove(propertyName);
            }
        }
        #endregion

        #region ISupportLifeCycle Members
        public void OnPreInit() {
            if (PreInit != null) PreInit(this, EventArgs.Empty);
        }

        public void OnPostInit() {
            if (PostInit != null) PostInit(this, EventArgs.Empty);
        }

        public event EventHandler PreInit;
        public event EventHandler PostInit;

        /// <summary>
        /// Makes PostLoad fire only on the first attach to a non-null parent, while PreLoad fires
        /// on every Parent assignment.
        /// </summary>
        private bool loaded = false;
        public void OnPreLoad() {
            if (PreLoad != null) PreLoad(this, EventArgs.Empty);
        }


        public void OnPostLoad() {
            if (loaded == false) {
                this.loaded = true;
                if (PostLoad != null) PostLoad(this, EventArgs.Empty);
            }
        }

        public event EventHandler PreLoad;
        public event EventHandler PostLoad;
        #endregion

        #region IAclDependent Members
        private string _AclResource;
        public string AclResource {
            get { return _AclResource; }
            set { _AclResource = value; }
        }
        #endregion

        /// <summary>
        /// Reads the static current context on each access rather than keeping a reference.
        /// </summary>
        public IUitContext Context {
            get { return UIT.Context.Current; }
        }
    }
}
