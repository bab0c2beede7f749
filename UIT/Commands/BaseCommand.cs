/*
 * Base for undoable commands: Execute stores the target in a field that Undo and Redo act on, then
 * performs the command by calling Redo.
 */
namespace UIT.Commands
{
    public abstract class BaseCommand : ICommand
    {
        protected object target;

        public abstract CommandType CommandType { get; }

        public abstract void Undo();

        public abstract void Redo();

        public virtual void Execute(object target, params object[] parameters)
        {
            this.target = target;
            Redo();
        }
    }
}
