/*
 * Keeps a table from names to command types and builds a new command instance of the registered
 * type on each lookup.
 */
using System;
using System.Collections.Generic;

namespace UIT.Commands {
    public class CommandManager {
        private Dictionary<string, Type> registeredCommands = new Dictionary<string, Type>();

        public void RegisterCommand<T>(string name) where T : ICommand {
            registeredCommands.Add(name, typeof(T));
        }

        public ICommand GetCommand(string name) {
            // A name that was never registered throws KeyNotFoundException, and the type needs a
            // public parameterless constructor.
            return (ICommand)Activator.CreateInstance(registeredCommands[name]);
        }
    }
}
