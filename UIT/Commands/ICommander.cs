namespace UIT.Commands {
    /// <summary>
    /// Interface for control's that can execute commands
    /// </summary>
    public interface ICommander {
        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        /// <value>The command.</value>
        string Command { get; set; }
        /// <summary>
        /// Gets or sets the argument.
        /// </summary>
        /// <value>The argument.</value>
        object Argument { get; set; }
    }
}
