/*
 * Builds a Silverlight Border bound to the UIT border and renders its single child into it.
 */
using System;

namespace UIT.Silverlight.Renderers
{
	public class BorderRenderer : SlRenderer<Controls.Border, System.Windows.Controls.Border>
	{
		public override void Render (Controls.Border control)
		{
			Result = new System.Windows.Controls.Border();
			Result.DataContext = control;
			Result.OnApplyTemplate();
			
			
			Result.SetBinding (System.Windows.Controls.Border.BackgroundProperty,
			                   new System.Windows.Data.Binding ("Style.Background")
			                   { Converter = new Converters.BrushConverter (Result.Background) });

			UIT.IControlRenderer childRenderer = Manager.GetRenderer (control.Child, true);
			childRenderer.Render (control.Child);
			var slChildRenderer = childRenderer as ISlRenderer;
			// A child renderer that is not a Silverlight renderer leaves the border empty.
			if(slChildRenderer != null)
				Result.Child = slChildRenderer.Result;
		}
	}
}
