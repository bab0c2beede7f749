/*
 * Wraps the rendered child of a UIT scroll viewer in a Silverlight ScrollViewer whose data context
 * is the UIT control.
 */
namespace UIT.Silverlight.Renderers
{
	public class ScrollViewerRenderer : SlRenderer<UIT.Controls.Containers.ScrollViewer, System.Windows.Controls.ScrollViewer>
	{
		public override void Render (Controls.Containers.ScrollViewer control)
		{
			Result = new System.Windows.Controls.ScrollViewer();
			Result.DataContext = control;
			Result.Content = Manager.Render(control.Child);
		}
	}
}
