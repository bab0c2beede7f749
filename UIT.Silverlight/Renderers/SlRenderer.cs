/*
 * Base for Silverlight renderers: Result holds the built element, typed for subclasses and untyped
 * through ISlRenderer for Extensions.
 */
namespace UIT.Silverlight.Renderers
{
	public abstract class SlRenderer<T, U> : ControlRenderer<T>, ISlRenderer<U>, ISlRenderer
		where T : class, UIT.Controls.IControl
		where U : System.Windows.UIElement
	{
		public U Result {
			get;
			protected set;
		}

		System.Windows.UIElement ISlRenderer.Result {
			get { return Result; }
		}
	}
}
