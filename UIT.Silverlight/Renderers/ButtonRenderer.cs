/*
 * Builds a Silverlight Button with content bound to the UIT button's Text. Clicks reach the UIT
 * button through the sender's DataContext. A non-empty command name attaches a Command that checks
 * NAcl and runs through the application's command processor.
 */
using System.Windows;

namespace UIT.Silverlight.Renderers
{
	public class ButtonRenderer : SlRenderer<UIT.Controls.Button, System.Windows.Controls.Button>
	{
		public override void Render (Controls.Button control)
		{
			Result = new System.Windows.Controls.Button();
			Result.DataContext = control;
			Result.SetBinding(System.Windows.Controls.Button.ContentProperty,
			                  new System.Windows.Data.Binding("Text"));
			Result.Click += new RoutedEventHandler(Result_Click);
			if (!string.IsNullOrEmpty(control.Command)) {
				Result.Command = new UIT.WPF.Command(control.Command);
				Result.CommandParameter = control.Argument;
			}
		}

		private void Result_Click (object sender, RoutedEventArgs e)
		{
			((UIT.Controls.Button)((FrameworkElement)sender).DataContext).RaiseClick();
		}
	}
}
