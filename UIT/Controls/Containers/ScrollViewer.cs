/*
 * Holds one child control in a collection owned by this scroll viewer. Child reads from and adds
 * to that collection, and content written in markup fills Child.
 */
using System.Windows.Markup;

namespace UIT.Controls.Containers
{
    [ContentProperty("Child")]
    public class ScrollViewer : Control, IContainer, IControlContainer
    {
        private SingleItemDisposableObservableCollection<IContainer, IControl> children;
        
        public IControl Child
        {
            get { return children.Child; }
            // Setting Child adds to the collection rather than assigning a field, so what happens
            // to an earlier child is up to that collection.
            set { children.Add(value); }
        }

        public ScrollViewer()
        {
            children = new SingleItemDisposableObservableCollection<IContainer, IControl>(this);
        }

        public override bool IsContainer
        {
            get { return true; }
        }

        public override ControlType Type
        {
            get { return ControlType.ScrollViewer;  }
        }

        public IDisposableObservableCollection<IContainer, IControl> Children
        {
            get { return children; }
        }
    }
}
