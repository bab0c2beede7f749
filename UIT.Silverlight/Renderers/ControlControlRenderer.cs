/*
 * Works on a Silverlight Control that was already rendered and passed to the constructor, instead
 * of creating one. The GetInStyle helpers look up a dependency property's value in that control's
 * style, following BasedOn until a setter for it turns up.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using UIT.Controls;

namespace UIT.Silverlight.Renderers
{
	internal class ControlControlRenderer : SlRenderer<IDrawableControl, System.Windows.Controls.Control>
	{
		public ControlControlRenderer (System.Windows.Controls.Control control)
		{
			Result = control;
		}
		
		public override void Render (Controls.IDrawableControl control)
		{
			if(Result == null) return;
		}
		
		private T GetInStyle<T>(System.Windows.DependencyProperty dependencyProperty) where T : class
		{
			// Null when the value is absent or not a T.
			return GetInStyle(dependencyProperty) as T;
		}
		
		private object GetInStyle(System.Windows.DependencyProperty dependencyProperty)
		{
			var style = Result.Style;
			if(style == null) return null;
			return GetInStyle(style, dependencyProperty);
		}
		
		private object GetInStyle(System.Windows.Style style, System.Windows.DependencyProperty dependencyProperty)
		{
			if(style == null) return null;
			// The first matching setter wins; otherwise the search climbs BasedOn and ends with
			// null past the root style.
			var setter = style.Setters.OfType<Setter>().FirstOrDefault(s => s.Property == dependencyProperty);
			if(setter == null)
				return GetInStyle(style.BasedOn, dependencyProperty);
			else
				return setter.Value;
		}
	}
}
