/*
 * Exercises Binding and BindingFragment against Source objects. Most tests bind a TextBox by
 * calling Binding.ProvideValue with a Target that answers as the XAML loader's provider would. The
 * rest load markup through XamlReader inside a StackPanel and give the panel its DataContext only
 * afterwards. Each test then changes the source, the DataContext or the control and asserts on the
 * other side. Together they cover following changes, nested paths, write-back, OneTime, an
 * explicit Source, StringFormat and removing a binding.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Markup;
using UIT.Controls;
using UIT.Controls.Containers;
using UIT.Controls.Data;
using UIT.Controls.Input;
using UIT.Markup;
using Xunit;

namespace UIT.Tests
{
    /// <summary>Test helper: a source whose bound property has no setter.</summary>
    public class Titled : INotifyPropertyChanged
    {
        private string title = "first";
        /// <summary>
        /// With no setter, any write-back to Title would fail, so it shows how the default mode
        /// behaves on a read-only source.
        /// </summary>
        public string Title { get { return title; } }
        public void Rename(string value) { title = value; PropertyChanged(this, new PropertyChangedEventArgs("Title")); }
        /// <summary>
        /// The empty delegate lets Rename raise the event without a null check when nothing has
        /// subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
    }

    public class BindingTests
    {
        /// <summary>Test helper: what the XAML loader hands a markup extension.</summary>
        private class Target : IServiceProvider, IProvideValueTarget
        {
            public object TargetObject { get; set; }
            public object TargetProperty { get; set; }
            /// <summary>
            /// Returns itself for every service type, whereas the loader's own provider answers
            /// only IProvideValueTarget.
            /// </summary>
            public object GetService(Type serviceType) { return this; }
        }

        private static TextBox Bind(Binding binding, object dataContext = null)
        {
            var textBox = new TextBox { DataContext = dataContext };
            PropertyInfo text = typeof(TextBox).GetProperty("Text");
            // The provided value becomes the initial Text, as the loader would assign it. The
            // Assert in the next line checks that ProvideValue also registered the binding on the
            // box under "Text".
            textBox.Text = (string)binding.ProvideValue(new Target { TargetObject = textBox, TargetProperty = text });
            Assert.Same(binding, textBox.GetBinding("Text"));
            return textBox;
        }

        [Fact]
        public void FollowsTheSourceAndTheDataContext()
        {
            var source = new Source { Name = "a" };
            // Bound with no DataContext at first, so the test covers a binding that must pick up a
            // DataContext assigned later and then replaced.
            TextBox textBox = Bind(new Binding("Name"));
            textBox.DataContext = source;
            Assert.Equal("a", textBox.Text);
            source.Name = "b";
            Assert.Equal("b", textBox.Text);
            textBox.DataContext = new Source { Name = "c" };
            Assert.Equal("c", textBox.Text);
        }

        [Fact]
        public void ReadsANestedPath()
        {
            var source = new Source { Child = new Source { Name = "inner" } };
            TextBox textBox = Bind(new Binding("Child.Name"), source);
            Assert.Equal("inner", textBox.Text);
            source.Child = new Source { Name = "other" };
            Assert.Equal("other", textBox.Text);
        }

        [Fact]
        public void TwoWayWritesBackAndOneTimeDoesNotFollow()
        {
            var source = new Source { Name = "a" };
            // No Mode is set, yet typing reaches source.Name, so for TextBox.Text the default mode
            // writes back.
            Bind(new Binding("Name"), source).Text = "typed";
            Assert.Equal("typed", source.Name);

            var once = new Source { Name = "first" };
            TextBox textBox = Bind(new Binding("Name") { Mode = BindingMode.OneTime }, once);
            Assert.Equal("first", textBox.Text);
            once.Name = "second";
            Assert.Equal("first", textBox.Text);
        }

        [Fact]
        public void InitWritesBackBeforeAnyReadAndDisposeStopsIt()
        {
            var source = new Source { Name = "a" };
            var textBox = new TextBox { DataContext = source };
            var binding = new Binding("Name");
            // Calls Init directly, without ProvideValue, so the write in the next line happens
            // before Text was ever read from the source.
            binding.Init((IDataContext)textBox, "Text");
            textBox.Text = "typed";
            Assert.Equal("typed", source.Name);

            TextBox bound = Bind(new Binding("Name"), source);
            // After removal, the assignment to Text must leave source.Name at "typed", written by
            // the earlier box.
            bound.RemoveBinding("Text");
            bound.Text = "after";
            Assert.Equal("typed", source.Name);
        }

        [Fact]
        public void SourceTakesThePlaceOfTheDataContext()
        {
            var source = new Source { Name = "own" };
            TextBox textBox = Bind(new Binding("Name") { Source = source }, new Source { Name = "context" });
            Assert.Equal("own", textBox.Text);
            source.Name = "changed";
            Assert.Equal("changed", textBox.Text);
        }

        [Fact]
        public void FragmentStillNotifiesAfterAFailedWrite()
        {
            var source = new Source { Name = "a" };
            var fragment = new BindingFragment(true) { Member = "Name" };
            // Reads once first so the fragment is attached to the source before the failing write.
            fragment.GetValue(source);
            int changes = 0;
            fragment.PropertyChanged += (sender, e) => { if (e.PropertyName == "Value") changes++; };
            // Writing an int to the string Name throws. The single "Value" notification counted
            // after source.Name changes shows that the failed write did not detach the fragment.
            Assert.ThrowsAny<Exception>(() => fragment.SetValue(source, 5));
            source.Name = "b";
            Assert.Equal(1, changes);
        }

        [Fact]
        public void FormatsWithStringFormat()
        {
            TextBox textBox = Bind(new Binding("Name") { StringFormat = "<{0}>", Mode = BindingMode.OneWay }, new Source { Name = "x" });
            Assert.Equal("<x>", textBox.Text);
        }

        /// <summary>Loads markup inside a StackPanel, as a page's markup is loaded, then gives the panel its DataContext.</summary>
        private static T Load<T>(string markup, object dataContext)
        {
            // The DataContext arrives only after loading, so bindings created during the load must
            // resolve late, as they do on a page.
            var panel = (StackPanel)XamlReader.Load("<k:StackPanel " + XamlTests.Namespaces + ">" + markup + "</k:StackPanel>");
            panel.DataContext = dataContext;
            return (T)panel.Children[0];
        }

        [Fact]
        public void DefaultModeShowsAReadOnlySourceAndFollowsIt()
        {
            var source = new Titled();
            // Default mode on a TextBlock shows the read-only Title and follows Rename without
            // attempting a write-back.
            TextBlock block = Load<TextBlock>("<c:TextBlock Text='{Binding Title}' />", source);
            Assert.Equal("first", block.Text);
            source.Rename("second");
            Assert.Equal("second", block.Text);
        }

        [Fact]
        public void DefaultModeStringFormatShowsTheTextAndKeepsTheSource()
        {
            var source = new Source { Name = "x" };
            TextBlock block = Load<TextBlock>("<c:TextBlock Text='{Binding Name, StringFormat=~{0}~}' />", source);
            // Only the displayed text is formatted. The check that Name is still "x" shows the
            // formatted text "~x~" was not written back to the source.
            Assert.Equal("~x~", block.Text);
            Assert.Equal("x", source.Name);
        }

        [Fact]
        public void BoundParameterTakesTheSourcesNewValue()
        {
            var source = new Source { Name = "a" };
            ItemsControl items = Load<ItemsControl>(XamlTests.BoundList, source);
            var provider = (ObjectDataProvider)items.DataSource;
            // The provider's Select result follows source.Name, from ["a"] to ["b"] after the
            // change.
            Assert.Equal(new object[] { "a" }, provider.Select().Cast<object>());
            source.Name = "b";
            Assert.Equal(new object[] { "b" }, provider.Select().Cast<object>());
        }
    }
}
