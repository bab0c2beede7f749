/*
 * Renders a data template instance as whatever its child renders to, adding no Silverlight element
 * of its own.
 */
namespace UIT.Silverlight.Renderers
{
	public class DataTemplateInstanceRenderer : ControlRenderer<UIT.Controls.Template.DataTemplateInstance>, ISlRenderer
	{
		public override void Render (Controls.Template.DataTemplateInstance control)
		{
			Result = Manager.Render(control.Child);
		}

		#region ISlRenderer implementation
		public System.Windows.UIElement Result { get; private set; }
		#endregion
	}
}
