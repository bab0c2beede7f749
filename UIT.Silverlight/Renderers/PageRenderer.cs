/*
 * Renders a UIT page into a UserControl. Every child is rendered, but Content holds one element,
 * so the last non-null result wins.
 */
namespace UIT.Silverlight.Renderers
{
	public class PageRenderer : SlRenderer<UIT.Controls.Containers.Page, System.Windows.Controls.UserControl>
	{
		public override void Render (Controls.Containers.Page control)
		{
			Result = new System.Windows.Controls.UserControl();
			Result.DataContext = control;
			
			foreach(var subControl in control.Children) {
				var res = Manager.Render(subControl);
				if(res != null) Result.Content = res;
			}
		}
	}
}
