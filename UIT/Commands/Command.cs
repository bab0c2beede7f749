namespace UIT.Commands {
    /// <summary>
    /// Enumerator that defines a command type.
    /// </summary>
    public enum CommandType {
        /// <summary>
        /// Commands that can be undone
        /// </summary>
        Undoable,
        /// <summary>
        /// These commands are executed normally, but cannot be undone.
        /// </summary>
        Irreversible,
        /// <summary>
        /// Command that make no changes to the data or persistent settings
        /// </summary>
        NonDisturbing
    }
    /// <summary>
    /// A command, with undo / redo support. Commands can be applied to any 
    /// target, that supports the ICommander interface.
    /// </summary>
    public interface ICommand {
        /// <summary>
        /// Gets the command type, either undoable or irreversible.
        /// </summary>
        CommandType CommandType { get; }

        /// <summary>
        /// Execture the command.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="parameters">Parameters to the command</param>
        void Execute(object target, params object[] parameters);
        /// <summary>
        /// Undo the command (if specified in the constructor)
        /// </summary>
        void Undo();
        /// <summary>
        /// Redo the command (if specified in the constructor)
        /// </summary>
        void Redo();
    }
}
