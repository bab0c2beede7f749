/*
 * Depth-first search of a control tree for the first control whose Id equals a given name. Find
 * clears the last result, stores the name and walks from the start control. Visit checks each
 * control before its children and halts the walk at the first match, which Control then holds.
 */
namespace UIT.Controls.Containers
{
    public class ControlFinder : IControlFinder
    {
        private bool stopSearch = false;
        private IControl root;
        private string id;

        public ControlFinder()
        {
        }

        public void Visit(IControl visitable)
        {
            CheckCondition(visitable);

            if(stopSearch || visitable == null) return;
            if(visitable.IsContainer)
            {
                foreach(var child in ((IContainer<IContainer, IControl>)visitable).Children)
                {
                    Visit(child);

                    // Breaking here keeps the first match, because checking a later sibling would
                    // reset stopSearch and let the walk go on.
                    if (stopSearch)
                    {
                        break;
                    }
                }
            }
        }

        private void CheckCondition(IControl visitable)
        {
            if(visitable == null) return;
            stopSearch = (visitable.Id == id);
            if(stopSearch) this.Control = visitable;
        }

        /// <summary>
        /// The match of the last search, or null when it found nothing.
        /// </summary>
        public IControl Control { get; private set; }

        public IControl Find(string Name, IControl controlToSearchFrom)
        {
            Control = null;
            root = controlToSearchFrom;
            id = Name;
            Visit(root);
            return Control;
        }
    }
}
