/*
 * Uses the host's existing Silverlight child as the result, creating no element.
 */
using System.Windows;
using UIT.Controls;

namespace UIT.Silverlight.Renderers
{
	internal class WpfControlHostRenderer : SlRenderer<WpfControlHost, FrameworkElement>
	{
		public override void Render (WpfControlHost control)
		{
			Result = control.Child;
		}
	}
}
