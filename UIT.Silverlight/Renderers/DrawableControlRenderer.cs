/*
 * Binds an existing element's height, width and margin to the Style of its data context, and its
 * background too when the element is a control. The background converter gets a fallback brush:
 * the one the element's own style sets, or else the one in the style resource found for its type.
 * The lookup searches up BasedOn chains.
 */
using System.Windows;
using UIT.Controls;
using UIT.Silverlight.Converters;
using UIT.Sl.Utils;
using System.Windows.Data;
using System.Linq;
using System.Windows.Media;
using UIT.Style;
using System.Windows.Controls;
using Brush = System.Windows.Media.Brush;
using Control = System.Windows.Controls.Control;

namespace UIT.Silverlight.Renderers
{
    internal class DrawableControlRenderer : SlRenderer<IDrawableControl, FrameworkElement>
    {
        public DrawableControlRenderer(FrameworkElement element)
        {
            Result = element;
        }

        /// <summary>
        /// Controls not marked drawable leave the element untouched.
        /// </summary>
        public override void Render(IControl control)
        {
            if(control.IsDrawable)
                Render(control as IDrawableControl);
        }

        public override void Render(IDrawableControl control)
        {
            if (Result == null) return;
            // Paths resolve against the element's DataContext, whose Style supplies the values.
            Result.SetBinding(FrameworkElement.HeightProperty, new Binding("Style.Height"));
            Result.SetBinding(FrameworkElement.WidthProperty, new Binding("Style.Width"));
            Result.SetBinding(FrameworkElement.MarginProperty, new Binding("Style.Margin") { Converter = new ThicknessConverter() });
            if(Result is Control)
                Result.SetBinding(Control.BackgroundProperty, new Binding("Style.Background") { Converter = new BrushConverter(GetInStyle<Brush>(Control.BackgroundProperty)) });
        }

        private T GetInStyle<T>(DependencyProperty dependencyProperty) where T : class
        {
            return GetInStyle(dependencyProperty) as T;
        }

        /// <summary>
        /// Prefers the element's explicit style, then a style resource for its type; null when
        /// neither exists.
        /// </summary>
        private object GetInStyle(DependencyProperty dependencyProperty)
        {
            var style = Result.Style;
            if (style == null)
                style=Result.GetType().FindResource<System.Windows.Style>();
            if (style == null)
                return null;
            return GetInStyle(style, dependencyProperty);
        }

        private object GetInStyle(System.Windows.Style style, DependencyProperty dependencyProperty)
        {
            if (style == null)
                return null;
            var setter = style.Setters.OfType<Setter>().FirstOrDefault(s => s.Property == dependencyProperty);
            // A property not set in this style is looked up in its BasedOn style, ending with null
            // at the top of the chain.
            if (setter == null)
                return GetInStyle(style.BasedOn, dependencyProperty);
            return setter.Value;
        }
    }
}
