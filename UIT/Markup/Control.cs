/*
 * A markup extension that resolves a control by name. When markup is evaluated with a service
 * provider, it takes the object being set as the starting control and asks the application's
 * control finder for Name. Without a provider it returns itself, so it stays an unevaluated
 * reference.
 */
using System;
using System.ComponentModel;
using System.Windows.Markup;
using UIT.Controls;

namespace UIT.Markup {
    public class Control : MarkupExtension, INotifyPropertyChanged, IDisposable {

        public event PropertyChangedEventHandler PropertyChanged;

        public Control() {
        }

        public Control(String name) {
            Name = name;
        }

        private String name;

        /// <summary>
        /// Gets or sets the control name for finding the control.
        /// </summary>
        /// <value>The name of the target control.</value>
        public String Name {
            get {
                return name;
            }
            set {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            if (serviceProvider == null) return this;

            var provideValueTarget = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
            // A target that is not an IControl gives null here, and the finder is still called
            // with that null.
            var currentControl = provideValueTarget.TargetObject as IControl;
            
            var finder = Context.Current.Application.ControlFinder;
            return finder.Find(Name, currentControl);
        }


        private void OnPropertyChanged(String propertyName) {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #region IDisposable Members

        public void Dispose() {
        }

        #endregion
    }
}
