using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Windows.Markup;
using UIT.Animations;
using UIT.Controls;
using UIT.Utils;
using System.Windows;

namespace UIT.Markup {
    [ContentProperty("Path")]
    public class Binding : MarkupExtension, INotifyPropertyChanged, IDisposable {
        public Binding() {
            // A binding is two-way unless a mode is set, so changes on the target are written back
            // to the source.
            Mode = BindingMode.TwoWay;
        }

        public Binding(String path) {
            Path = path;
            Mode = BindingMode.TwoWay;
        }

        private object source;

        /// <summary>
        /// The source object to do binding.
        /// </summary>
        /// <value>The source.</value>
        public object Source {
            get {
                return source;
            }
            set {
                source = value;
                OnPropertyChanged("Source");
            }
        }

        private string path;

        /// <summary>
        /// The binding path.
        /// </summary>
        /// <value>The path.</value>
        public string Path {
            get {
                return path;
            }
            set {
                path = value;
                OnPropertyChanged("Path");
            }
        }

        private BindingEvaluator evaluator;

        /// <summary>
        /// The EnsureInit overloads do nothing once an evaluator exists; the Init overloads always
        /// replace it.
        /// </summary>
        public void EnsureInit(INotifyPropertyChanged target, String targetPropertyName) {
            if (evaluator != null) return; else Init(target, targetPropertyName);
        }

        public void EnsureInit(IDataContext target, String targetPropertyName) {
            if (evaluator != null) return; else Init(target, targetPropertyName);
        }

        public void EnsureInit(INotifyPropertyChanged target, PropertyInfo targetProperty) {
            if (evaluator != null) return; else Init(target, targetProperty);
        }

        public void EnsureInit(IDataContext target, PropertyInfo targetProperty) {
            if (evaluator != null) return; else Init(target, targetProperty);
        }

        public void Init(INotifyPropertyChanged target, String targetPropertyName) {
            if (target == null) throw new ArgumentNullException("target");
            if (String.IsNullOrEmpty(targetPropertyName)) throw new ArgumentNullException("targetPropertyName");
            // If GetProperty finds no property it returns null, and the next overload throws
            // ArgumentNullException for targetProperty.
            Init(target, target.GetType().GetProperty(targetPropertyName));
        }

        public void Init(IDataContext target, String targetPropertyName) {
            if (target == null) throw new ArgumentNullException("target");
            if (String.IsNullOrEmpty(targetPropertyName)) throw new ArgumentNullException("targetPropertyName");
            Init(target, target.GetType().GetProperty(targetPropertyName));
        }

        public void Init(INotifyPropertyChanged target, PropertyInfo targetProperty) {
            if (target == null) throw new ArgumentNullException("target");
            if (targetProperty == null) throw new ArgumentNullException("targetProperty");
            evaluator = new BindingEvaluator(this, target, targetProperty);
        }

        public void Init(IDataContext target, PropertyInfo targetProperty) {
            if (target == null) throw new ArgumentNullException("target");
            if (targetProperty == null) throw new ArgumentNullException("targetProperty");
            evaluator = new BindingEvaluator(this, target, targetProperty);
        }

        internal class BindingEvaluator : IDisposable {
            private readonly object target;
            private readonly PropertyInfo targetProperty;
            private readonly Binding binding;
            private BindingFragment initialFragment;
            private List<BindingFragment> fragments;
            private bool settingTarget;

            public BindingEvaluator(Binding binding, object target, PropertyInfo targetProperty) {
                this.target = target;
                this.targetProperty = targetProperty;
                this.binding = binding;
                binding.PropertyChanged += binding_PropertyChanged;
            }

            public BindingEvaluator(Binding binding, INotifyPropertyChanged target, PropertyInfo targetProperty)
                : this(binding, (object)target, targetProperty) {
                // Only a two-way binding listens to the target, so that target changes are pushed
                // back to the last fragment.
                if (binding.Mode == BindingMode.TwoWay) target.PropertyChanged += target_PropertyChanged;
            }


            private void target_PropertyChanged(object sender, PropertyChangedEventArgs e) {
                if (e.PropertyName == targetProperty.Name && !settingTarget) {
                    // GetValue(0, 1) walks every fragment except the last to reach the object that
                    // owns the final member. For the path A.B, it returns the value of A, and B is
                    // then set on that object. The path is parsed here when no value was read yet.
                    if (fragments == null) BuildExpression(binding.Path);
                    fragments[fragments.Count - 1].SetValue(GetValue(0, 1), targetProperty.GetValue(target, null));
                }
            }

            public BindingEvaluator(Binding binding, IDataContext target, PropertyInfo targetProperty)
                : this(binding, (INotifyPropertyChanged)target, targetProperty) {
                // The DataContext fragment goes first, so the path is resolved starting from the
                // target's data context.
                initialFragment = new BindingFragment(binding.Mode != BindingMode.OneTime);
                initialFragment.Member = "DataContext";
                initialFragment.PropertyChanged += fragment_PropertyChanged;
            }

            void binding_PropertyChanged(object sender, PropertyChangedEventArgs e) {
                // A new Path is pushed to the target right away; the old path's fragments stop
                // notifying, and the new path is parsed.
                if (e.PropertyName == "Path") {
                    if (fragments != null) foreach (BindingFragment fragment in fragments) if (fragment != initialFragment) fragment.Dispose();
                    fragments = null;
                    targetProperty.SetValue(target, Convert(GetValue(null)), null);
                }
            }

            public object GetValue(BindingFragment sourceFragment = null) {

                if (fragments == null) BuildExpression(binding.Path);
                // A fragment that is not found gives IndexOf a result of -1, which is clamped to 0
                // so evaluation starts over from the target.
                return GetValue(sourceFragment == null ? 0 : Math.Max(0, fragments.IndexOf(sourceFragment)), 0);
            }

            private object GetValue(Int32 skip, Int32 stop) {
                if (fragments == null) BuildExpression(binding.Path);
                // A set Source takes the place of the target and its data context.
                object current = binding.Source ?? target;

                //will always have fragments.
                for (Int32 i = skip; i < fragments.Count - stop; i++) current = fragments[i].GetValue(current);
                // When StringFormat is set, the whole path's value is always a string, whatever type
                // the target property has.
                if (stop == 0 && !String.IsNullOrEmpty(binding.StringFormat)) return String.Format(binding.StringFormat, current);

                return current;
            }


            private void BuildExpression(string path) {
                fragments = new List<BindingFragment>();
                // The initial fragment is added first, so the path segments are resolved relative
                // to the data context; a set Source needs none.
                if (initialFragment != null && binding.Source == null) fragments.Add(initialFragment);

                if (!String.IsNullOrEmpty(path)) {
                    // Each dot-separated segment becomes one fragment. For "A.B.C", three
                    // fragments are added after any initial one.
                    String[] parts = path.Split('.');
                    for (int i = 0; i < parts.Length; i++) {
                        // OneTime bindings create fragments that do not track changes.
                        BindingFragment fragment = new BindingFragment(binding.Mode != BindingMode.OneTime);
                        fragment.Member = parts[i];
                        fragment.PropertyChanged += fragment_PropertyChanged;
                        fragments.Add(fragment);
                    }
                }
            }


            /// <summary>
            /// Any change in a fragment's value makes the whole chain be evaluated again from the
            /// target.
            /// </summary>
            void fragment_PropertyChanged(object sender, PropertyChangedEventArgs e) {
                if (e.PropertyName == "Value") {
                    // A target property that cannot be written (IParameter.Value) is read on demand.
                    if (!targetProperty.CanWrite) return;
                    // The target's own change notification is not written back to the source.
                    settingTarget = true;
                    try { targetProperty.SetValue(target, Convert(GetValue(null)), null); } finally { settingTarget = false; }
                }
            }


            private Object Convert(Object value) {
                return TypeUtil.Convert(value, targetProperty, false);
            }


            #region IDisposable Members

            /// <summary>
            /// The binding and the target let go of this evaluator. Each fragment is given the object
            /// it was read from, so it can unregister from that same object; the chain is walked in
            /// order to rebuild those objects.
            /// </summary>
            public void Dispose() {
                binding.PropertyChanged -= binding_PropertyChanged;
                INotifyPropertyChanged notifyingTarget = target as INotifyPropertyChanged;
                if (notifyingTarget != null) notifyingTarget.PropertyChanged -= target_PropertyChanged;
                if (fragments == null) return;

                Object previous = binding.Source ?? target;
                Object current;

                //Need to deregister all fragments
                foreach (BindingFragment frag in fragments) {
                    current = frag.GetValue(previous);
                    frag.Dispose(previous);
                    previous = current;
                }
            }

            #endregion
        }

        private string stringFormat;

        /// <summary>
        /// Gets or sets the string format.
        /// </summary>
        /// <value>The string format.</value>
        public String StringFormat {
            get { return stringFormat; }
            set { stringFormat = value; }
        }


        private BindingMode mode;

        /// <summary>
        /// Gets or sets the binding mode.
        /// </summary>
        /// <value>The binding mode.</value>
        public BindingMode Mode {
            get { return mode; }
            set { mode = value; }
        }


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String propertyName) {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region IDisposable Members

        public void Dispose() {
            // The field is cleared before disposing, so a second call does nothing and EnsureInit
            // can create a new evaluator.
            BindingEvaluator e = evaluator;
            evaluator = null;
            if (e != null) e.Dispose();
        }


        #endregion

        #region MarkupExtension Members

        public override Object ProvideValue(IServiceProvider serviceProvider) {
            if (serviceProvider == null) return this;

            // The evaluator is created only on the first call; later calls reuse it even for a
            // different target.
            if (evaluator == null) {
                var provideValueTarget = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
                var target = provideValueTarget.TargetObject as INotifyPropertyChanged;

                // A target that does not raise change notifications gets a plain evaluator, with
                // no write-back and no data context.
                if (target == null) {
                    evaluator = new BindingEvaluator(this, provideValueTarget.TargetObject, (PropertyInfo)provideValueTarget.TargetProperty);
                } else {
                    var bindingContainer = target as IBindingContainer;
                    // This registers the binding with the target under the name of the target
                    // property.
                    if (bindingContainer != null) bindingContainer.SetBinding(((PropertyInfo)provideValueTarget.TargetProperty).Name, this);

                    var dataContextHolder = target as IDataContext;
                    if (dataContextHolder != null) {
                        evaluator = new BindingEvaluator(this, dataContextHolder, (PropertyInfo)provideValueTarget.TargetProperty);
                    } else {
                        evaluator = new BindingEvaluator(this, target, (PropertyInfo)provideValueTarget.TargetProperty);
                    }
                }
            }

            // The current value is returned as the initial value of the property.
            return evaluator.GetValue(null);
        }
        #endregion

        public override String ToString() {
            // {Binding PropertyName, Mode=, StringFormat=}
            StringBuilder sb = new StringBuilder();
            sb.Append("{Binding ");
            sb.Append(Path);
            // The separator is added only when there is a path, so an empty path gives "{Binding
            // Mode=TwoWay}".
            if (!String.IsNullOrEmpty(Path)) sb.Append(", ");

            sb.Append("Mode=");
            sb.Append(Mode);

            if (!String.IsNullOrEmpty(StringFormat)) {
                sb.Append(", StringFormat=");
                sb.Append(StringFormat);
            }

            sb.Append('}');
            return sb.ToString();
        }

        /// <summary>
        /// Returns the value of the binding expression, or null when no evaluator has been created yet.
        /// </summary>
        internal object GetValue() {
            if (evaluator != null) return evaluator.GetValue();

            return null;
        }
    }
}
