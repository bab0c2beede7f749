/*
 * Defines the row and cell parts of a table. A Row owns a collection of Cells and exposes it
 * through a wrapper as generic container children, while a Cell holds one child control in a
 * single-item collection. Both report themselves as containers so tree walks descend into them,
 * and a cell sees its parent as a Row.
 */
using System.Windows.Markup;
using UIT.Style;

namespace UIT.Controls.Containers
{
    [ContentProperty("Child")]
    public class Cell : Control, IContainer<IContainer, IControl>, IContainable<Row>, IContainer
    {
        private SingleControlCollection<IControl> children;

        public Cell()
        {
            children = new SingleControlCollection<IControl>(this);
        }

        public IControl Child
        {
            get
            {
                return children.Child;
            }
            set
            {
                // Setting Child adds the value to the single-item collection rather than assigning
                // a field, and the getter reads it back from that collection.
                children.Add(value);
            }
        }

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
            get {  return ControlType.TableCell; }
        }

        Row IContainable<Row>.Parent
        {
            get
            {
                // Throws InvalidCastException if the parent is a control other than a Row.
                return (Row)Parent;
            }
            set
            {
                Parent = value;
            }
        }
    }

    [ContentProperty("Cells")]
    public class Row : Control, IContainer<IContainer, IControl>, IContainer
    {
        private IDisposableObservableCollection<IContainer, IControl> children;

        public Row()
        {
            Cells = new ControlCollection<Cell>(this);
            children = new ControlCollectionWrapper<IContainer, Cell>(Cells);
        }

        /// <summary>
        /// Height and its limits are unchecked Unit values; nothing here keeps MinHeight below
        /// MaxHeight.
        /// </summary>
        public Unit Height { get; set; }

        public Unit MinHeight { get; set; }

        public Unit MaxHeight { get; set; }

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
            get {  return ControlType.TableRow; }
        }

        public ControlCollection<Cell> Cells { get; set; }
    }
}
