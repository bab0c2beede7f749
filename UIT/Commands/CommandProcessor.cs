using System;
using System.Collections.Generic;
using System.Linq;

namespace UIT.Commands {
    /// <summary>
    /// The list holds executed commands oldest first; currentIndex counts how many of the newest
    /// have been undone, so the next undo target is at Count - currentIndex - 1.
    /// </summary>
    public class CommandProcessor {
        private IList<ICommand> stack;
        /// <summary>
        /// Shared by all processors; at most 20 undoable commands are kept.
        /// </summary>
        private static int capacity = 20;  //Default stack capacity
        private int currentIndex;

        private CommandManager manager;
        /// <summary>
        /// Gets the manager.
        /// </summary>
        public CommandManager Manager {
            get { return manager; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandProcessor"/> class.
        /// </summary>
        public CommandProcessor()
            : this(new CommandManager()) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandProcessor"/> class.
        /// </summary>
        /// <param name="manager">The manager.</param>
        public CommandProcessor(CommandManager manager) {
            this.manager = manager;
            stack = new List<ICommand>(capacity);
        }

        /// <summary>
        /// Gets a value indicating whether [undo enabled].
        /// </summary>
        /// <value><c>true</c> if [undo enabled]; otherwise, <c>false</c>.</value>
        public bool Undo_Enabled {
            // Undo is possible while some executed command remains that has not been undone.
            get { return stack.Count > 0 && currentIndex < stack.Count; }
        }

        /// <summary>
        /// Gets a value indicating whether [redo enabled].
        /// </summary>
        /// <value><c>true</c> if [redo enabled]; otherwise, <c>false</c>.</value>
        public bool Redo_Enabled {
            get { return currentIndex > 0; }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="commandName">Name of the command.</param>
        /// <param name="target">The target.</param>
        /// <param name="parameters">The parameters.</param>
        public void ExecuteCommand(string commandName, object target, params object[] parameters) {
            ExecuteCommand(manager.GetCommand(commandName), target, parameters);
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="target">The target.</param>
        /// <param name="parameters">The parameters.</param>
        public void ExecuteCommand(ICommand command, object target, params object[] parameters) {
            // The command runs before history is updated, so if Execute throws the history is
            // unchanged.
            command.Execute(target, parameters);

            switch (command.CommandType) {
                case CommandType.Irreversible:
                    //The command is not undoable. Stack is cleared as actions can no longer be undone
                    //For example you undo several actions and then exit. We no longer know what happened
                    currentIndex = 0;
                    stack.Clear();
                    break;
                case CommandType.Undoable:
                    // keep the stack size to the capacity
                    //	if full then remove the first item added	
                    if (stack.Count == capacity) {
                        // Trimming happens before the undone tail is cut, so when full the oldest
                        // entry is dropped even if the tail cut alone would make room.
                        stack.RemoveAt(0);
                    }

                    //	if the user has undone some items and then executes another command then
                    // we need to clear the rest of the undone items. This way we always redo commands done recently
                    if (currentIndex > 0) {
                        // Drops the undone commands at the end; e.g. 5 entries with 2 undone keeps
                        // the first 3, and redo becomes impossible.
                        stack = stack.Take(stack.Count - currentIndex).ToList();
                        currentIndex = 0;
                    }

                    //add the executed command onto the stack	
                    stack.Add(command);
                    break;
            }
        }

        /// <summary>
        /// Undoes this instance.
        /// </summary>
        public void Undo() {
            // nothing to undo 
            if (!Undo_Enabled) return;

            // get last command that hasnt be done
            ICommand command = stack[stack.Count - currentIndex - 1];

            // increment the index so that the redo command will be 1 less on the stack	
            currentIndex++;

            // make sure that the currentIndex hasnt overstepped the counter. Stops problems where many
            // undo operations have been done			
            if (currentIndex > stack.Count) {
                // Keeps currentIndex within the list so Redo indexes stay valid.
                currentIndex = stack.Count;
            }

            // The index moves before Undo runs, so a throwing Undo still counts as undone.
            command.Undo();
        }

        /// <summary>
        /// Redoes this instance.
        /// </summary>
        public void Redo() {
            //nothing to redo
            if (currentIndex == 0) return;

            // get last command that hasnt be done
            ICommand command = stack[stack.Count - currentIndex];

            // decrement the index so that the undo command will be 1 more on the stack	
            if (currentIndex > 0) {
                currentIndex--;
            }
            command.Redo();
        }
    }
}
