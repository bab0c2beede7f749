/*
 * Undoable delete command that Cut runs after its copy step and reverses in its own Undo.
 */
namespace UIT.Commands
{
    class Delete : ICommand
    {
        public CommandType CommandType { get { return CommandType.Undoable; } }

        public void Execute(object target, params object[] parameters)
        {
        }

        public void Undo()
        {
        }

        public void Redo()
        {
        }
    }
}
