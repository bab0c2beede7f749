using UIT;

namespace UIT.Commands {
    /// <summary>
    /// Class that implement the Copy command
    /// </summary>
    public class Copy : BaseCommand {

        #region INHERITANCE
        /// <summary>
        /// Gets the command type, either undoable or irreversible.
        /// </summary>
        public override CommandType CommandType {
            // Copying changes no data, which is why Undo has nothing to reverse.
            get { return UIT.Commands.CommandType.NonDisturbing; }
        }

        /// <summary>
        /// Undo the command
        /// </summary>
        public override void Undo() {

        }

        /// <summary>
        /// Redo the command
        /// </summary>
        public override void Redo() {

        }
        #endregion
    }
}
