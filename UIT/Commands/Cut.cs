/*
 * Cut as an undoable command: it stores the target, then copies and deletes it through its own
 * Copy and Delete instances.
 */
using UIT;

namespace UIT.Commands
{
    public class Cut : ICommand
    { 
        object myTarget = null;
        Delete deleteCommand = new Delete();
        Copy copyCommand = new Copy();

        public CommandType CommandType { get { return CommandType.Undoable; } }

 

        public void Execute(object target, params object[] parameters)
        {
            // Execute must run before Redo or Undo, because both of them work on this stored
            // target.
            myTarget = target;
            Redo();
        }

        public void Redo()
        {
            copyCommand.Execute(myTarget, null);
            deleteCommand.Execute(myTarget, null);
        }

        public void Undo()
        {
            // Undo reverses only the delete step and leaves the copy in place.
            deleteCommand.Undo();
        }
    }
}
