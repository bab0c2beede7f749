using System.Windows;

namespace UIT.Silverlight.Renderers.Specials
{
	/// <summary>
	/// Keeps the rendered element so key bindings can be attached to it; rendering currently adds
	/// nothing.
	/// </summary>
	public class KeyBindingRenderer
	{
		public KeyBindingRenderer (UIElement result)
		{
			Result = result;
		}
		
		public void Render(Controls.IControl control)
		{
		}

		public System.Windows.UIElement Result {
			get;
			set;
		}
	}
}
