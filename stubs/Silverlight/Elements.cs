// Stand-in for the Silverlight runtime (System.Windows): only the members this project calls.
// It draws nothing.
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace System.Windows
{
    /// <summary>The key of a value that a DependencyObject stores.</summary>
    public sealed class DependencyProperty
    {
        private DependencyProperty(string name, Type propertyType, object defaultValue)
        {
            Name = name;
            PropertyType = propertyType;
            DefaultValue = defaultValue ?? (propertyType.IsValueType ? Activator.CreateInstance(propertyType) : null);
        }

        internal string Name { get; private set; }
        internal Type PropertyType { get; private set; }
        internal object DefaultValue { get; private set; }

        internal static DependencyProperty Register(string name, Type propertyType, object defaultValue = null)
        {
            return new DependencyProperty(name, propertyType, defaultValue);
        }
    }

    /// <summary>Stores values by key and tells the owner when a value really changes.</summary>
    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp)
        {
            object value;
            return values.TryGetValue(dp, out value) ? value : dp.DefaultValue;
        }

        /// <summary>
        /// Values are stored without a type check, and a set value leaves any binding on that
        /// property in place; Silverlight throws on a value of the wrong type and drops a OneWay
        /// binding when a local value is set over it.
        /// </summary>
        public void SetValue(DependencyProperty dp, object value)
        {
            object old = GetValue(dp);
            if (Equals(old, value)) return;
            values[dp] = value;
            OnValueChanged(dp);
        }

        internal virtual void OnValueChanged(DependencyProperty dp)
        {
        }
    }

    public class UIElement : DependencyObject
    {
        public event Input.KeyEventHandler KeyDown;

        /// <summary>What a key pressed on the element does; the host calls it as it routes the key.</summary>
        internal void OnKeyDown(Input.KeyEventArgs e)
        {
            if (KeyDown != null) KeyDown(this, e);
        }
    }

    public class FrameworkElement : UIElement
    {
        public static readonly DependencyProperty DataContextProperty = DependencyProperty.Register("DataContext", typeof(object));
        public static readonly DependencyProperty HeightProperty = DependencyProperty.Register("Height", typeof(double), double.NaN);
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register("Width", typeof(double), double.NaN);
        public static readonly DependencyProperty MarginProperty = DependencyProperty.Register("Margin", typeof(Thickness));

        private readonly Dictionary<DependencyProperty, BindingExpression> bindings = new Dictionary<DependencyProperty, BindingExpression>();

        /// <summary>Not inherited: each element has the one that is set on it.</summary>
        public object DataContext { get { return GetValue(DataContextProperty); } set { SetValue(DataContextProperty, value); } }
        public double Height { get { return (double)GetValue(HeightProperty); } set { SetValue(HeightProperty, value); } }
        public double Width { get { return (double)GetValue(WidthProperty); } set { SetValue(WidthProperty, value); } }
        public Thickness Margin { get { return (Thickness)GetValue(MarginProperty); } set { SetValue(MarginProperty, value); } }
        /// <summary>
        /// Style is only stored here and its setters are never applied; Silverlight sets each
        /// setter's value on the element when the style is assigned.
        /// </summary>
        public Style Style { get; set; }

        public BindingExpression SetBinding(DependencyProperty dp, Binding binding)
        {
            BindingExpression old;
            if (bindings.TryGetValue(dp, out old)) old.Detach();
            var expression = new BindingExpression(this, dp, binding);
            bindings[dp] = expression;
            expression.UpdateTarget();
            return expression;
        }

        public BindingExpression GetBindingExpression(DependencyProperty dp)
        {
            BindingExpression expression;
            return bindings.TryGetValue(dp, out expression) ? expression : null;
        }

        public virtual void OnApplyTemplate()
        {
        }

        internal override void OnValueChanged(DependencyProperty dp)
        {
            if (dp == DataContextProperty)
            {
                foreach (BindingExpression expression in new List<BindingExpression>(bindings.Values))
                    expression.OnDataContextChanged();
            }
            BindingExpression bound;
            if (bindings.TryGetValue(dp, out bound)) bound.OnTargetChanged();
        }
    }

    public struct Thickness
    {
        public Thickness(double uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength) { }

        public Thickness(double left, double top, double right, double bottom) : this()
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public struct Point
    {
        public Point(double x, double y) : this()
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public enum GridUnitType { Auto, Pixel, Star }

    public struct GridLength
    {
        private readonly double value;
        private readonly GridUnitType type;

        public GridLength(double pixels) : this(pixels, GridUnitType.Pixel) { }

        public GridLength(double value, GridUnitType type)
        {
            this.value = type == GridUnitType.Auto ? 1.0 : value;
            this.type = type;
        }

        public static GridLength Auto { get { return new GridLength(1.0, GridUnitType.Auto); } }
        public double Value { get { return value; } }
        public GridUnitType GridUnitType { get { return type; } }
    }

    public enum TextWrapping { NoWrap = 1, Wrap = 2 }

    public class Style
    {
        private readonly List<SetterBase> setters = new List<SetterBase>();
        public Style BasedOn { get; set; }
        public IList<SetterBase> Setters { get { return setters; } }
    }

    public abstract class SetterBase
    {
    }

    public class Setter : SetterBase
    {
        public DependencyProperty Property { get; set; }
        public object Value { get; set; }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
}
