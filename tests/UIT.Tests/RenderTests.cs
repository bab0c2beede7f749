/*
 * Renders UIT controls into System.Windows elements through SlRendererManager and inspects the
 * resulting element tree. It checks panel orientation, grid rows, columns and cell placement,
 * content controls, style values, two-way updates between model and element after rendering, item
 * templates, list selection, and alternating templates in a data grid. Render wraps each control
 * in a Page, so the element under test is the Content of the UserControl rendered for that page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UIT.Controls;
using UIT.Controls.Containers;
using UIT.Controls.Data;
using UIT.Controls.Input;
using UIT.Controls.Template;
using UIT.Silverlight;
using UIT.Silverlight.Renderers;
using UIT.Style;
using Xunit;
using SW = System.Windows.Controls;

namespace UIT.Tests
{
    public class RenderTests
    {
        /// <summary>Renders as the running application does.</summary>
        internal static System.Windows.UIElement Render(IControl child)
        {
            // EnsureInitialized is non-public and static, so it is reached through reflection. If
            // its name or binding flags stop matching, GetMethod returns null and the Invoke call
            // throws NullReferenceException.
            typeof(SlRendererManager).GetMethod("EnsureInitialized", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            var page = new Page();
            page.Children.Add(child);
            // The page renders as a UserControl whose DataContext must be the page itself. Its
            // Content is the element rendered for the single child.
            var result = (SW.UserControl)SlRendererManager.Render(page);
            Assert.Same(page, result.DataContext);
            return result.Content;
        }

        private static DataTemplate Template(IControl visualTree)
        {
            // Builds an item template whose visual tree is the given control. The test controls
            // use it for ItemTemplate and AlternatingItemTemplate.
            return new DataTemplate { Template = new TemplateContent { VisualTree = visualTree } };
        }

        [Fact]
        public void PanelsKeepOrientationAndChildren()
        {
            var outer = new StackPanel { Orientation = StackPanelOrientation.Horizontal };
            var inner = new StackPanel();
            var wrap = new WrapPanel();
            wrap.Children.Add(new TextBlock { Text = "w" });
            outer.Children.Add(inner);
            outer.Children.Add(wrap);
            var element = (SW.StackPanel)Render(outer);
            // Only the outer panel sets Horizontal. The inner panel sets nothing and must render
            // Vertical.
            Assert.Equal(SW.Orientation.Horizontal, element.Orientation);
            Assert.Equal(SW.Orientation.Vertical, ((SW.StackPanel)element.Children[0]).Orientation);
            Assert.Equal("w", ((SW.TextBlock)((SW.WrapPanel)element.Children[1]).Children.Single()).Text);
        }

        [Fact]
        public void WrapPanelFollowsRemovalsReplacementsAndClearing()
        {
            var wrap = new WrapPanel();
            var first = new TextBlock { Text = "a" };
            wrap.Children.Add(first);
            wrap.Children.Add(new TextBlock { Text = "b" });
            var element = (SW.WrapPanel)Render(wrap);
            // These changes happen after rendering. A removal, a replacement through the indexer
            // and a Clear through IList must each be mirrored in the element's children.
            wrap.Children.Remove(first);
            Assert.Equal(new[] { "b" }, element.Children.Cast<SW.TextBlock>().Select(t => t.Text));
            wrap.Children[0] = new TextBlock { Text = "c" };
            Assert.Equal(new[] { "c" }, element.Children.Cast<SW.TextBlock>().Select(t => t.Text));
            ((System.Collections.IList)wrap.Children).Clear();
            Assert.Empty(element.Children);
        }

        [Fact]
        public void GridGetsRowsColumnsAndPlacedCells()
        {
            var grid = new Grid();
            var first = new Row { Height = new Unit(40) };
            var second = new Row { Height = new Unit(25, UnitType.Percent) };
            grid.Rows.Add(first);
            grid.Rows.Add(second);
            first.Cells.Add(new Cell { Child = new TextBlock { Text = "a" } });
            first.Cells.Add(new Cell { Child = new TextBlock { Text = "b" } });
            second.Cells.Add(new Cell { Child = new TextBlock { Text = "c" } });
            var element = (SW.Grid)Render(grid);
            // Two columns, because the longest row has two cells. A height of 40 maps to a fixed
            // GridLength of 40, and 25 percent maps to a star value of 25.
            Assert.Equal(2, element.RowDefinitions.Count);
            Assert.Equal(2, element.ColumnDefinitions.Count);
            Assert.Equal(new System.Windows.GridLength(40), element.RowDefinitions[0].Height);
            Assert.Equal(new System.Windows.GridLength(25, System.Windows.GridUnitType.Star), element.RowDefinitions[1].Height);
            // Cell contents appear in the grid's children in order a, b, c. Each is placed by its
            // row's index and its own index in that row, so b sits at row 0, column 1, and c at
            // row 1, column 0.
            var b = (SW.TextBlock)element.Children[1];
            var c = (SW.TextBlock)element.Children[2];
            Assert.Equal("b", b.Text);
            Assert.Equal(new[] { 0, 1 }, new[] { SW.Grid.GetRow(b), SW.Grid.GetColumn(b) });
            Assert.Equal(new[] { 1, 0 }, new[] { SW.Grid.GetRow(c), SW.Grid.GetColumn(c) });
        }

        [Fact]
        public void ContentControlsShowTheirContent()
        {
            var panel = new StackPanel();
            var border = new Border { Background = new SolidColorBrush(Colors.Red) };
            var label = new TextBlock { Text = "label" };
            label.Style.Text.Color = Colors.Blue;
            label.Style.Text.Wrap = true;
            label.Style.Text.Size = new Unit(14);
            border.Child = label;
            var viewer = new ScrollViewer { Child = new Button { Text = "press" } };
            var hosted = new SW.TextBlock();
            var host = new WpfControlHost { Child = hosted };
            panel.Children.Add(border);
            panel.Children.Add(viewer);
            panel.Children.Add(new TextBox { Text = "typed" });
            panel.Children.Add(host);
            panel.DataContext = "context";
            // The DataContext is set on the panel after all children are added but before
            // rendering, and must still reach the hosted element.
            var element = (SW.StackPanel)Render(panel);

            var slBorder = (SW.Border)element.Children[0];
            Assert.Equal(255, ((System.Windows.Media.SolidColorBrush)slBorder.Background).Color.R);
            var slLabel = (SW.TextBlock)slBorder.Child;
            Assert.Equal("label", slLabel.Text);
            // The label's style sets blue text, wrapping and size 14. These must arrive as
            // Foreground, TextWrapping and FontSize.
            Assert.Equal(255, ((System.Windows.Media.SolidColorBrush)slLabel.Foreground).Color.B);
            Assert.Equal(System.Windows.TextWrapping.Wrap, slLabel.TextWrapping);
            Assert.Equal(14, slLabel.FontSize);
            Assert.Equal("press", ((SW.Button)((SW.ScrollViewer)element.Children[1]).Content).Content);
            Assert.Equal("typed", ((SW.TextBox)element.Children[2]).Text);
            // WpfControlHost inserts its child element itself rather than rendering a copy.
            Assert.Same(hosted, element.Children[3]);
            Assert.Equal("context", hosted.DataContext);
        }

        [Fact]
        public void StyleReachesTheElement()
        {
            var panel = new StackPanel { Width = new Unit(120), Height = new Unit(30), Margin = new Thickness(1, 2, 3, 4) };
            var button = new Button { Background = new SolidColorBrush(Colors.Green) };
            panel.Children.Add(button);
            var element = (SW.StackPanel)Render(panel);
            Assert.Equal(120, element.Width);
            Assert.Equal(30, element.Height);
            Assert.Equal(new System.Windows.Thickness(1, 2, 3, 4), element.Margin);
            var slButton = (SW.Button)element.Children[0];
            Assert.Equal(255, ((System.Windows.Media.SolidColorBrush)slButton.Background).Color.G);
            // The button sets no size, so its element keeps the System.Windows default of NaN,
            // meaning automatic size, rather than zero.
            Assert.True(double.IsNaN(slButton.Width));
            Assert.True(double.IsNaN(slButton.Height));
        }

        [Fact]
        public void RenderedControlsStayLive()
        {
            var panel = new StackPanel();
            var textBox = new TextBox { Text = "a" };
            var label = new TextBlock { Text = "l" };
            var button = new Button { Text = "b" };
            int clicks = 0;
            button.Click += delegate { clicks++; };
            panel.Children.Add(textBox);
            panel.Children.Add(label);
            panel.Children.Add(button);
            var element = (SW.StackPanel)Render(panel);
            var slTextBox = (SW.TextBox)element.Children[0];
            var slButton = (SW.Button)element.Children[2];

            // Model changes made after rendering must reach the existing elements without a second
            // render.
            textBox.Text = "model";
            label.Text = "label";
            button.Text = "button";
            Assert.Equal("model", slTextBox.Text);
            Assert.Equal("label", ((SW.TextBlock)element.Children[1]).Text);
            Assert.Equal("button", slButton.Content);

            // The TextBox also updates the other way: text typed into the element is written back
            // to the model.
            slTextBox.Text = "keyed";
            Assert.Equal("keyed", textBox.Text);

            // OnClick is protected on the System.Windows Button, so it is called through
            // reflection to simulate a click. The model's Click handler must then run exactly
            // once.
            typeof(SW.Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(slButton, null);
            Assert.Equal(1, clicks);

            var added = new TextBlock { Text = "new" };
            panel.Children.Add(added);
            Assert.Equal("new", ((SW.TextBlock)element.Children[3]).Text);
            panel.Children.Remove(textBox);
            Assert.DoesNotContain(slTextBox, element.Children);
            // The element list follows the panel: one child added, giving four, and one removed,
            // giving 3.
            Assert.Equal(3, element.Children.Count);

            var hosted = new SW.TextBlock();
            var host = new WpfControlHost { Child = hosted };
            panel.Children.Add(host);
            // A host removed from the panel must also take its hosted element out of the rendered
            // panel.
            panel.Children.Remove(host);
            Assert.DoesNotContain(hosted, element.Children);
        }

        [Fact]
        public void ItemsControlShowsAndReplacesItems()
        {
            var items = new ItemsControl { ItemTemplate = Template(new TextBlock()) };
            // The template is replaced by XAML with a binding to each item's Name. The default
            // namespace maps to UIT.Markup, which holds Binding, and the c prefix maps to
            // UIT.Controls.
            items.ItemTemplate.Template.VisualTree = (IControl)System.Windows.Markup.XamlReader.Load(
                "<c:TextBlock xmlns='clr-namespace:UIT.Markup;assembly=UIT' xmlns:c='clr-namespace:UIT.Controls;assembly=UIT' Text='{Binding Name}' />");
            items.DataSource = new EnumerableDataProvider(new[] { new Source { Name = "a" }, new Source { Name = "b" } });
            var element = (SW.ItemsControl)Render(items);
            Assert.Equal(new[] { "a", "b" }, element.Items.Cast<SW.TextBlock>().Select(t => t.Text));
            // Replacing the DataSource after rendering must rebuild the items. Setting it to null
            // must leave the element empty.
            items.DataSource = new EnumerableDataProvider(new[] { new Source { Name = "c" } });
            Assert.Equal(new[] { "c" }, element.Items.Cast<SW.TextBlock>().Select(t => t.Text));
            items.DataSource = null;
            Assert.Empty(element.Items);
        }

        [Fact]
        public void SelectionFollowsBothWays()
        {
            var first = new Source { Name = "a" };
            var second = new Source { Name = "b" };
            var list = new SelectableItemsControl { ItemTemplate = Template(new TextBlock { Text = "item" }) };
            list.DataSource = new EnumerableDataProvider(new[] { first, second });
            var element = (SW.ListBox)Render(list);
            // One wrapper per data item. Each wrapper pairs an item with its rendered View.
            Assert.Equal(2, list.Wrappers.Count());

            // Selecting in the ListBox must set the model's SelectedItem to the data item and its
            // SelectedView to that wrapper's View. Setting SelectedItem on the model must select
            // the matching element item in return.
            element.SelectedItem = element.Items[1];
            Assert.Same(second, list.SelectedItem);
            Assert.Same(list.Wrappers.ElementAt(1).View, list.SelectedView);

            list.SelectedItem = first;
            Assert.Same(element.Items[0], element.SelectedItem);
        }

        [Fact]
        public void DataGridAlternatesOnTheSecondRow()
        {
            var grid = new DataGrid();
            grid.DataGridColumns.Add(new Column { ItemTemplate = Template(new TextBlock { Text = "item" }), AlternatingItemTemplate = Template(new TextBlock { Text = "alternate" }) });
            grid.DataGridColumns.Add(new Column { ItemTemplate = Template(new TextBlock { Text = "second" }) });
            grid.DataSource = new EnumerableDataProvider(new[] { 1, 2, 3 });
            var element = (SW.Grid)Render(grid);
            // Two columns and one row per data item, so 3 rows. The first column uses its
            // alternating template on the second row only, giving item, alternate, item once its
            // cells are sorted by row.
            Assert.Equal(2, element.ColumnDefinitions.Count);
            Assert.Equal(3, element.RowDefinitions.Count);
            var firstColumn = element.Children.Cast<SW.TextBlock>().Where(t => SW.Grid.GetColumn(t) == 0).OrderBy(SW.Grid.GetRow);
            Assert.Equal(new[] { "item", "alternate", "item" }, firstColumn.Select(t => t.Text));
        }

        [Fact]
        public void MissingThemeGivesNoStyle()
        {
            // With no theme loaded, the style lookup for a Button returns null rather than
            // throwing.
            Assert.Null(UIT.Sl.Utils.Extensions.FindResource<System.Windows.Style>(typeof(SW.Button)));
        }
    }
}
