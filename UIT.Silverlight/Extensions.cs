/*
 * Renders a UIT control to a Silverlight element through the renderer manager. After the type's
 * own renderer builds the element, the drawable, control and key binding renderers run on that
 * same element. A renderer that is not a Silverlight renderer yields null.
 */
using System;
using UIT.Silverlight.Converters;
using System.Windows.Controls;
using UIT.Animations;
using System.Collections.Generic;
using System.Windows;
using UIT.Silverlight.Renderers;
using UIT.Controls;
using ControlType = UIT.Controls.ControlType;

namespace UIT.Silverlight
{
	public static class Extensions
	{
		public static UIElement Render<T>(this RendererManager manager, T control) where T : IControl
		{
			return RenderWpf(manager.GetRenderer(control, true), control);
		}
		
		public static UIElement Render<T>(this RendererManager manager, T control, Type type) where T : IControl
		{
			// A KeyNotFoundException from lookup or rendering falls back to the control's own
			// renderer.
			try {
				return RenderWpf(manager.GetControlRenderer(type, true), control);
			} catch(KeyNotFoundException) {
				return Render<T>(manager, control);
			}
		}

		private static UIElement RenderWpf(IControlRenderer renderer, IControl control)
		{
			renderer.Render(control);
			var slRenderer = renderer as ISlRenderer;
			if(slRenderer != null) {
				// draw the rendered control
				new DrawableControlRenderer(slRenderer.Result as FrameworkElement).Render(control);
				// The cast gives null when the element is not a Control, and
				// ControlControlRenderer then returns at once.
				new ControlControlRenderer(slRenderer.Result as System.Windows.Controls.Control).Render(control);

				new Renderers.Specials.KeyBindingRenderer(slRenderer.Result).Render(control);
				return slRenderer.Result;
			}
			return null;
		}
	}
}
