/*
 * Tests loading UIT control trees from XAML and writing them back: a page filled from a resource,
 * data and control templates that build a separate bound tree for each data item, and round trips
 * through XamlXmlWriter and XamlReader. Namespaces holds the prefix declarations that inline XAML
 * strings splice into their root element, and BoundList is a fragment reused inside a template.
 * The constructor installs TestContext, and xUnit builds a new instance for every test, so each
 * test starts with that context in place.
 */
using System;
using System.Linq;
using System.Windows.Markup;
using UIT.Controls;
using UIT.Controls.Containers;
using UIT.Controls.Data;
using UIT.Controls.Data.Parameters;
using UIT.Controls.Input;
using UIT.Controls.Template;
using UIT.Sl.Xaml;
using UIT.Style;
using Xunit;

namespace UIT.Tests
{
    /// <summary>Test data: the page class that Pages/TestPage.xaml names.</summary>
    public class TestPage : Page
    {
        /// <summary>
        /// Counted by OnClick; the test expects one count after the ok button raises its click.
        /// </summary>
        public int Clicks;
        public void OnClick(object sender, EventArgs e) { Clicks++; }
    }

    /// <summary>Test helper: a control with an indexer and a write-only property.</summary>
    public class Indexed : TextBlock
    {
        /// <summary>
        /// The getter echoes the key and the setter discards the value; this indexer and the
        /// write-only Note give the writer members it has to pass over.
        /// </summary>
        public string this[string key] { get { return key; } set { } }
        public string Note { set { } }
    }

    public class XamlTests
    {
        /// <summary>
        /// The default namespace is UIT.Markup, where Binding is resolved; the prefixes t, c, k, i,
        /// d and p map to the UIT namespaces used by the XAML strings below.
        /// </summary>
        internal const string Namespaces = "xmlns='clr-namespace:UIT.Markup;assembly=UIT' " +
            "xmlns:t='clr-namespace:UIT.Controls.Template;assembly=UIT' xmlns:c='clr-namespace:UIT.Controls;assembly=UIT' " +
            "xmlns:k='clr-namespace:UIT.Controls.Containers;assembly=UIT' xmlns:i='clr-namespace:UIT.Controls.Input;assembly=UIT' " +
            "xmlns:d='clr-namespace:UIT.Controls.Data;assembly=UIT' xmlns:p='clr-namespace:UIT.Controls.Data.Parameters;assembly=UIT'";

        /// <summary>Test data: a list whose provider's parameter is bound to the list's DataContext.Name.</summary>
        internal const string BoundList = "<d:ItemsControl><d:ItemsControl.DataSource>" +
            "<d:ObjectDataProvider TypeName='UIT.Tests.Business, UIT.Tests' SelectMethod='Echo'><d:ObjectDataProvider.SelectParameters>" +
            "<p:Parameter Name='prefix'><p:Parameter.ValueBinding><Binding Path='Name' /></p:Parameter.ValueBinding></p:Parameter>" +
            "</d:ObjectDataProvider.SelectParameters></d:ObjectDataProvider></d:ItemsControl.DataSource></d:ItemsControl>";

        /// <summary>
        /// Installed per test instance, before any XAML is loaded.
        /// </summary>
        public XamlTests() { TestContext.Use(); }

        [Fact]
        public void LoadFillsAPageFromAResource()
        {
            // Load fills the page object passed in rather than making a new one, so the click
            // handler named in XAML lands on this instance.
            var page = RendererManager.Load(new TestPage(), new Uri("/UIT.Tests;component/Pages/TestPage.xaml", UriKind.Relative));
            var stack = page.FindControl<StackPanel>("stack");
            Assert.Same(page, stack.Parent);
            Assert.Equal(new Unit(40), stack.Height);
            Assert.Equal(new Thickness(1, 2, 3, 4), stack.Margin);
            Assert.Equal(Colors.Red.Value, ((SolidColorBrush)stack.Background).Color.Value);

            var name = page.FindControl<TextBox>("name");
            Assert.Equal(new Unit(120), name.Width);
            Assert.Equal("/Pages/Name", name.AclResource);
            // DataContext is set after loading and the text box follows it, so bindings made at
            // load must react to later context changes.
            page.DataContext = new Source { Name = "bound" };
            Assert.Equal("bound", name.Text);

            var ok = page.FindControl<Button>("ok");
            Assert.Equal("OK", ok.Text);
            // RaiseClick must reach TestPage.OnClick, which raises Clicks to 1.
            ok.RaiseClick();
            Assert.Equal(1, page.Clicks);

            var row = page.FindControl<Grid>("grid").Rows.Single();
            // Row heights keep their unit type: 50% is read as 50 with UnitType.Percent.
            Assert.Equal(new Unit(50, UnitType.Percent), row.Height);
            Assert.Equal("Hello", page.FindControl<TextBlock>("label").Text);
            // The label's parent must be the border, so a Border's single child has its Parent
            // set.
            Assert.Same(page.FindControl<Border>("border"), page.FindControl<TextBlock>("label").Parent);
        }

        [Fact]
        public void DataTemplateMakesANewBoundTreeForEachItem()
        {
            var template = (DataTemplate)XamlReader.Load("<t:DataTemplate " + Namespaces + "><t:TemplateContent>" +
                "<c:TextBlock Text='{Binding Name}' /></t:TemplateContent></t:DataTemplate>");
            var first = new Source { Name = "a" };
            var second = new Source { Name = "b" };
            // Each CreateInstance wraps its tree in a DataTemplateInstance whose Child is the root
            // built from the template content.
            var one = (TextBlock)((DataTemplateInstance)template.CreateInstance(first)).Child;
            var two = (TextBlock)((DataTemplateInstance)template.CreateInstance(second)).Child;
            Assert.Equal("a", one.Text);
            Assert.Equal("b", two.Text);
            // Changing the first source must update only the first tree, so each instance binds to
            // its own item.
            first.Name = "changed";
            Assert.Equal("changed", one.Text);
            Assert.Equal("b", two.Text);
            Assert.NotSame(one, two);
        }

        [Fact]
        public void TemplatesGiveWholeTreesAndTheirContext()
        {
            var template = (DataTemplate)XamlReader.Load("<t:DataTemplate " + Namespaces + "><t:TemplateContent><k:StackPanel>" +
                "<c:TextBlock Text='{Binding Name}' /><c:Button Text='go' /></k:StackPanel></t:TemplateContent></t:DataTemplate>");
            foreach (string name in new[] { "x", "y" })
            {
                var panel = (StackPanel)((DataTemplateInstance)template.CreateInstance(new Source { Name = name })).Child;
                Assert.Equal(name, ((TextBlock)panel.Children[0]).Text);
                Assert.Equal("go", ((Button)panel.Children[1]).Text);
            }

            // Unlike a DataTemplate, a ControlTemplate instance is the control itself, bound
            // against the object passed in.
            var controlTemplate = (ControlTemplate)XamlReader.Load("<t:ControlTemplate " + Namespaces + "><t:TemplateContent>" +
                "<i:TextBox Text='{Binding Name}' /></t:TemplateContent></t:ControlTemplate>");
            var textBox = (TextBox)controlTemplate.CreateInstance(new Source { Name = "ctx" });
            Assert.Equal("ctx", textBox.Text);
        }

        [Fact]
        public void WrittenXamlReadsBackIntoAnEqualTree()
        {
            var panel = new StackPanel { Id = "root", Height = new Unit(30), Margin = new Thickness(1, 2, 3, 4), Orientation = StackPanelOrientation.Horizontal };
            panel.Background = new SolidColorBrush(Colors.Green);
            panel.Children.Add(new TextBox { Id = "box", Text = "typed", Width = new Unit(25, UnitType.Percent) });
            var border = new Border { Id = "border" };
            border.Child = new TextBlock { Id = "label", Text = "label" };
            panel.Children.Add(border);

            // WriteObject produces XAML text; reading it back must restore ids, enum values,
            // units, thickness, brush colour and nested children.
            var copy = (StackPanel)XamlReader.Load(XamlXmlWriter.WriteObject(panel));
            Assert.Equal("root", copy.Id);
            Assert.Equal(StackPanelOrientation.Horizontal, copy.Orientation);
            Assert.Equal(new Unit(30), copy.Height);
            Assert.Equal(new Thickness(1, 2, 3, 4), copy.Margin);
            Assert.Equal(Colors.Green.Value, ((SolidColorBrush)copy.Background).Color.Value);
            var box = Assert.IsType<TextBox>(copy.Children[0]);
            Assert.Equal("typed", box.Text);
            Assert.Equal(new Unit(25, UnitType.Percent), box.Width);
            var label = Assert.IsType<TextBlock>(Assert.IsType<Border>(copy.Children[1]).Child);
            Assert.Equal("label", label.Text);
        }

        [Fact]
        public void WriterSkipsIndexersAndWriteOnlyProperties()
        {
            var panel = new StackPanel();
            // Indexed has an indexer and a write-only property; writing must pass over them, and
            // Text must survive.
            panel.Children.Add(new Indexed { Text = "x" });
            var copy = (StackPanel)XamlReader.Load(XamlXmlWriter.WriteObject(panel));
            Assert.Equal("x", Assert.IsType<Indexed>(copy.Children[0]).Text);
        }

        [Fact]
        public void TemplateWithABoundDataProviderListsEachItemsOwnResults()
        {
            // BoundList's Parameter value is bound to Name of the list's data context, and
            // Business.Echo is expected to return that value as a single item.
            var template = (DataTemplate)XamlReader.Load("<t:DataTemplate " + Namespaces + "><t:TemplateContent>" + BoundList + "</t:TemplateContent></t:DataTemplate>");
            foreach (string name in new[] { "a", "b" })
            {
                var items = (ItemsControl)((DataTemplateInstance)template.CreateInstance(new Source { Name = name })).Child;
                // The binding resolves against each instance's own Source, so item "a" lists "a"
                // and item "b" lists "b".
                Assert.Equal(new object[] { name }, items.DataSource.Cast<object>());
            }
        }

        [Fact]
        public void ListsBuiltAtRunTimeStayOutOfWrittenXaml()
        {
            var provider = new ObjectDataProvider { TypeName = typeof(Business).AssemblyQualifiedName, SelectMethod = "Echo" };
            provider.SelectParameters.Add(new Parameter { Name = "prefix", Value = "row" });
            // Setting the provider fills the grid at once, with a single child.
            var grid = new DataGrid { DataSource = provider };
            Assert.Single(grid.Children);
            var pick = new SelectableItemsControl { DataSource = new EnumerableDataProvider() };
            // Wrappers are added by hand, as items built at run time would be.
            pick.Wrappers.Add(new SelectableItemsControl.ItemWrapper(pick) { Item = "item" });
            var panel = new StackPanel();
            panel.Children.Add(grid);
            panel.Children.Add(pick);

            // After the round trip the grid still has one child, not two, and the wrappers are
            // gone, so content built at run time must not be written.
            var copy = (StackPanel)XamlReader.Load(XamlXmlWriter.WriteObject(panel));
            Assert.Equal(new[] { typeof(DataGrid), typeof(SelectableItemsControl) }, copy.Children.Select(c => c.GetType()));
            Assert.Single(((DataGrid)copy.Children[0]).Children);
            Assert.Empty(((SelectableItemsControl)copy.Children[1]).Wrappers);
        }
    }
}
