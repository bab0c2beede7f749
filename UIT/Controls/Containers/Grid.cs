/*
 * A table container whose content is its rows. The constructor creates the Rows collection with
 * the grid as owner and wraps it, so the grid exposes its rows as generic container children,
 * which the control finder walks.
 */
using System.Windows.Markup;

namespace UIT.Controls.Containers
{
    [ContentProperty("Rows")]
    public class Grid : DrawableControl, IContainer<IContainer, IControl>, IContainer
    {
        private IDisposableObservableCollection<IContainer, IControl> children;

        public T FindControl<T>(string id) where T : IControl
        {
            // The search starts at this grid itself, so the grid's own Id can match.
            return (T)UIT.Context.Current.Application.ControlFinder.Find(id, this);
        }

        public Grid()
        {
            Rows = new ControlCollection<Row>(this);
            this.children = new ControlCollectionWrapper<IContainer, Row>(Rows);
        }

        public ControlCollection<Row> Rows { get; private set; }

        IDisposableObservableCollection<IContainer, IControl> IContainer<IContainer, IControl>.Children
        {
            get { return children; }
        }

        public override bool IsContainer
        {
            get { return true; }
        }

        public override ControlType Type
        {
            get {  return ControlType.Table; }
        }
    }
}
