/*
 * Adapts a UIT command name to a Silverlight ICommand. CanExecute asks NAcl about /Commands/ plus
 * the name with no roles, and Execute hands the parameter to the current application's command
 * processor.
 */
using System;

namespace UIT.WPF
{
	public class Command : System.Windows.Input.ICommand
	{
		private string commandName;

		public Command (string commandName)
		{
			this.commandName = commandName;
		}

		public bool CanExecute (object parameter)
		{
			return NAcl.AclManager.IsAllowed("/Commands/" + commandName, "Execute", new string[0]);
		}

		public event EventHandler CanExecuteChanged;

		public void Execute (object parameter)
		{
			Context.Current.Application.CommandProcessor.ExecuteCommand(commandName, null, new object[] { parameter });
		}
	}
}
