// Stand-in for the Silverlight runtime (System.Windows.Data): only the members this project calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public enum BindingMode { OneWay = 1, OneTime = 2, TwoWay = 3 }

    public enum UpdateSourceTrigger { Default = 0, Explicit = 3 }

    public class Binding
    {
        public Binding() { Mode = BindingMode.OneWay; }

        public Binding(string path) : this() { Path = path; }

        public string Path { get; set; }
        public object Source { get; set; }
        public BindingMode Mode { get; set; }
        public UpdateSourceTrigger UpdateSourceTrigger { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
    }

    /// <summary>
    /// Reads the dotted path from the element's DataContext (or the binding's Source), listens to
    /// INotifyPropertyChanged along it and sets the property; TwoWay writes the property back.
    /// </summary>
    public class BindingExpression
    {
        private readonly FrameworkElement target;
        private readonly DependencyProperty property;
        private readonly List<INotifyPropertyChanged> listened = new List<INotifyPropertyChanged>();
        private bool updating;

        internal BindingExpression(FrameworkElement target, DependencyProperty property, Binding binding)
        {
            this.target = target;
            this.property = property;
            ParentBinding = binding;
        }

        public Binding ParentBinding { get; private set; }

        private string[] Steps
        {
            get { return string.IsNullOrEmpty(ParentBinding.Path) || ParentBinding.Path == "." ? new string[0] : ParentBinding.Path.Split('.'); }
        }

        internal void OnDataContextChanged()
        {
            if (ParentBinding.Source == null && ParentBinding.Mode != BindingMode.OneTime) UpdateTarget();
        }

        internal void OnTargetChanged()
        {
            // In this stub, Default pushes every target change to the source at once, so a bound
            // TextBox writes back on each change of Text; in Silverlight, Default on TextBox.Text
            // waits until the box loses focus.
            if (ParentBinding.UpdateSourceTrigger == UpdateSourceTrigger.Default) UpdateSource();
        }

        internal void Detach()
        {
            foreach (INotifyPropertyChanged source in listened) source.PropertyChanged -= SourceChanged;
            listened.Clear();
        }

        private void SourceChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateTarget();
        }

        /// <summary>
        /// Walks the path, listening along it; the owner of the last step is given back. False when
        /// the path breaks on a null or a missing property.
        /// </summary>
        private bool Walk(out object owner, out PropertyInfo last)
        {
            Detach();
            owner = ParentBinding.Source ?? target.DataContext;
            last = null;
            string[] steps = Steps;
            for (int i = 0; i < steps.Length; i++)
            {
                if (owner == null) return false;
                var notifying = owner as INotifyPropertyChanged;
                if (notifying != null && ParentBinding.Mode != BindingMode.OneTime)
                {
                    notifying.PropertyChanged += SourceChanged;
                    listened.Add(notifying);
                }
                last = owner.GetType().GetProperty(steps[i]);
                if (last == null) return false;
                if (i < steps.Length - 1) owner = last.GetValue(owner, null);
            }
            return true;
        }

        public void UpdateTarget()
        {
            if (updating) return;
            object owner;
            PropertyInfo last;
            if (!Walk(out owner, out last)) return;
            object value = last == null ? owner : last.GetValue(owner, null);
            if (ParentBinding.Converter != null)
                value = ParentBinding.Converter.Convert(value, property.PropertyType, ParentBinding.ConverterParameter, CultureInfo.CurrentCulture);
            else if (!Fit(ref value, property.PropertyType)) return;
            updating = true;
            try { target.SetValue(property, value); }
            finally { updating = false; }
        }

        /// <summary>Writes the property back to the source of a TwoWay binding.</summary>
        public void UpdateSource()
        {
            if (updating || ParentBinding.Mode != BindingMode.TwoWay) return;
            object owner;
            PropertyInfo last;
            if (!Walk(out owner, out last) || last == null || !last.CanWrite) return;
            object value = target.GetValue(property);
            if (ParentBinding.Converter != null)
                value = ParentBinding.Converter.ConvertBack(value, last.PropertyType, ParentBinding.ConverterParameter, CultureInfo.CurrentCulture);
            else if (!Fit(ref value, last.PropertyType)) return;
            updating = true;
            try { last.SetValue(owner, value, null); }
            finally { updating = false; }
        }

        /// <summary>
        /// A value that does not fit the type is converted by its own TypeConverter, an enum by
        /// name; false when it cannot be.
        /// </summary>
        private static bool Fit(ref object value, Type type)
        {
            if (value == null) return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            if (type.IsInstanceOfType(value)) return true;
            if (type.IsEnum && Enum.IsDefined(type, value.ToString()))
            {
                value = Enum.Parse(type, value.ToString());
                return true;
            }
            TypeConverter converter = TypeDescriptor.GetConverter(value);
            if (!converter.CanConvertTo(type)) return false;
            value = converter.ConvertTo(null, CultureInfo.CurrentCulture, value, type);
            return true;
        }
    }
}
