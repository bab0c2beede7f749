/*
 * Checks how controls link into a tree and share data. Adding to a panel's Children, setting Child
 * on Border, ScrollViewer or Cell, or adding rows and cells to a Grid sets the child's Parent. A
 * DataContext set higher up reaches every descendant, even when it changes later, unless a control
 * set its own. Further tests cover moving a control between panels, a Grid's rows exposed through
 * IContainer, change events from single-child containers, and searching by Id at any depth.
 */
using UIT.Controls;
using UIT.Controls.Containers;
using UIT.Controls.Input;
using Xunit;

namespace UIT.Tests
{
    public class ControlTreeTests
    {
        [Fact]
        public void ChildrenTakeTheParentAndItsDataContext()
        {
            var panel = new StackPanel { DataContext = "panel" };
            var textBox = new TextBox();
            panel.Children.Add(textBox);
            Assert.Same(panel, textBox.Parent);
            Assert.Equal("panel", textBox.DataContext);

            var border = new Border();
            var viewer = new ScrollViewer();
            border.Child = viewer;
            var inBorder = new Button();
            viewer.Child = inBorder;
            Assert.Same(border, viewer.Parent);
            Assert.Same(viewer, inBorder.Parent);

            // A grid's children are rows and a row's children are cells. A row's Parent is
            // expected to be the grid itself, not a collection in between.
            var grid = new Grid();
            var row = new Row();
            var cell = new Cell();
            var inCell = new TextBlock();
            grid.Rows.Add(row);
            row.Cells.Add(cell);
            cell.Child = inCell;
            Assert.Same(cell, inCell.Parent);
            Assert.Same(grid, row.Parent);

            // The context is changed only after all three subtrees are attached. It must still
            // reach panel→Border→ScrollViewer→Button and panel→Grid→Row→Cell→TextBlock.
            panel.Children.Add(border);
            panel.Children.Add(grid);
            panel.DataContext = "later";
            Assert.Equal("later", textBox.DataContext);
            Assert.Equal("later", inBorder.DataContext);
            Assert.Equal("later", inCell.DataContext);
        }

        [Fact]
        public void OwnDataContextIsKeptWhenTheParentsChanges()
        {
            var panel = new StackPanel { DataContext = "panel" };
            var textBox = new TextBox();
            panel.Children.Add(textBox);
            // Set after the control is attached, so this tests that an explicitly set value wins
            // over later changes from the parent.
            textBox.DataContext = "own";
            panel.DataContext = "changed";
            Assert.Equal("own", textBox.DataContext);
        }

        [Fact]
        public void MovingAControlTakesItOutOfTheFirstPanel()
        {
            var first = new StackPanel();
            var second = new StackPanel();
            var button = new Button();
            // A control has a single parent, so adding it to a second panel must remove it from
            // the first.
            first.Children.Add(button);
            second.Children.Add(button);
            Assert.Empty(first.Children);
            Assert.Contains(button, second.Children);
            Assert.Same(second, button.Parent);
        }

        [Fact]
        public void GridChildrenCountAndClear()
        {
            var grid = new Grid();
            grid.Rows.Add(new Row());
            // Through IContainer, a Grid's rows are seen as an editable ICollection<IControl>.
            // Clear on that view empties Rows itself.
            System.Collections.Generic.ICollection<IControl> children = ((IContainer)grid).Children;
            Assert.Equal(grid.Rows.Count, children.Count);
            Assert.False(children.IsReadOnly);
            children.Clear();
            Assert.Empty(grid.Rows);
        }

        [Fact]
        public void SingleChildIsEnumeratedOnlyWhenSetAndReportedWhenReplaced()
        {
            var border = new Border();
            // An empty Border enumerates no children rather than one null entry.
            Assert.Empty(border.Children);
            var first = new TextBlock();
            border.Child = first;
            System.Collections.Specialized.NotifyCollectionChangedEventArgs change = null;
            // The handler is attached after the first child is set, so only the replacement is
            // captured. It must be reported as Replace, carrying the old child.
            border.Children.CollectionChanged += (sender, e) => change = e;
            border.Child = new TextBlock();
            Assert.Equal(System.Collections.Specialized.NotifyCollectionChangedAction.Replace, change.Action);
            Assert.Same(first, change.OldItems[0]);
        }

        [Fact]
        public void FindControlSearchesAtAnyDepth()
        {
            TestContext.Use();
            var page = new Page();
            var grid = new Grid();
            var row = new Row();
            var cell = new Cell();
            var border = new Border();
            // The target sits five levels below the page (Grid, Row, Cell, Border). The search
            // must work from the page and from the Grid in between, and an unknown Id gives null
            // rather than an exception.
            var deep = new TextBox { Id = "deep" };
            page.Children.Add(grid);
            grid.Rows.Add(row);
            row.Cells.Add(cell);
            cell.Child = border;
            border.Child = deep;
            Assert.Same(deep, page.FindControl<TextBox>("deep"));
            Assert.Same(deep, grid.FindControl<TextBox>("deep"));
            Assert.Null(page.FindControl<TextBox>("missing"));
            // The non-generic finder is expected to give the same results as FindControl<T>.
            var finder = new ControlFinder();
            Assert.Same(deep, finder.Find("deep", page));
            Assert.Null(finder.Find("missing", page));
        }
    }
}
