namespace UIT.Silverlight.Renderers
{
	/// <summary>
	/// Renders a UIT text box whose Text stays bound to the model.
	/// </summary>
	public class TextBoxRenderer : SlRenderer<Controls.Input.TextBox, System.Windows.Controls.TextBox>
	{
		public override void Render (Controls.Input.TextBox control)
		{
			Result = new System.Windows.Controls.TextBox ();
			Result.DataContext = control;
			// The binding is two-way and explicit, so the model is updated only when the handler
			// below pushes the value.
			Result.SetBinding (System.Windows.Controls.TextBox.TextProperty,
			                   new System.Windows.Data.Binding ("Text") { Mode = System.Windows.Data.BindingMode.TwoWay, UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.Explicit });
			Result.TextChanged += new System.Windows.Controls.TextChangedEventHandler(Result_TextChanged);
		}

		/// <summary>
		/// Pushes every keystroke to the model instead of waiting for focus loss.
		/// </summary>
		private void Result_TextChanged (object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			(sender as System.Windows.Controls.TextBox).GetBindingExpression(System.Windows.Controls.TextBox.TextProperty).UpdateSource();
		}
	}
}
