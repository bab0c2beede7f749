/*
 * Runs the command of the first of a control's key command bindings whose key code and modifiers
 * match a key press on a rendered element. Render stores the control and subscribes to KeyDown;
 * with no element it attaches nothing.
 */
using System.Windows;
using System.Windows.Input;
using UIT.Events.Keyboard;

namespace UIT.Silverlight.Renderers.Specials
{
	/// <summary>
	/// Attaches the control's key bindings to the rendered element: a key whose code and held
	/// modifiers match a binding runs its command through UIT.WPF.Command.
	/// </summary>
	public class KeyBindingRenderer
	{
		private Controls.IControl control;

		public KeyBindingRenderer (UIElement result)
		{
			Result = result;
		}
		
		public void Render(Controls.IControl control)
		{
			if (Result == null)
				return;
			this.control = control;
			Result.KeyDown += new KeyEventHandler(Result_KeyDown);
		}

		public System.Windows.UIElement Result {
			get;
			set;
		}

		private void Result_KeyDown (object sender, KeyEventArgs e)
		{
			KeyModifiers held = HeldModifiers();
			foreach (KeyCommandBinding binding in control.KeyCommandBindings) {
				// Modifiers must match exactly, so a Control binding does not fire while Shift is
				// also held; the binding's key is masked with Keys.KeyCode first.
				if (e.PlatformKeyCode != (int)(binding.Key & Keys.KeyCode) || held != binding.Modifiers)
					continue;
				ICommand command = new UIT.WPF.Command(binding.CommandName);
				if (command.CanExecute(binding.CommandParameter))
					command.Execute(binding.CommandParameter);
				// A matching key is marked handled even when CanExecute refuses the command.
				e.Handled = true;
				return;
			}
		}

		private static KeyModifiers HeldModifiers ()
		{
			KeyModifiers held = 0;
			if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0) held |= KeyModifiers.Shift;
			if ((Keyboard.Modifiers & ModifierKeys.Control) != 0) held |= KeyModifiers.Control;
			if ((Keyboard.Modifiers & ModifierKeys.Alt) != 0) held |= KeyModifiers.Alt;
			return held;
		}
	}
}
