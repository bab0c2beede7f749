using System;
using System.Reflection;
using System.Windows.Markup;
using UIT.Controls.Input;
using UIT.Markup;
using Xunit;

namespace UIT.Tests
{
    public class BindingTests
    {
        /// <summary>Test helper: what the XAML loader hands a markup extension.</summary>
        private class Target : IServiceProvider, IProvideValueTarget
        {
            public object TargetObject { get; set; }
            public object TargetProperty { get; set; }
            public object GetService(Type serviceType) { return this; }
        }

        private static TextBox Bind(Binding binding, object dataContext = null)
        {
            var textBox = new TextBox { DataContext = dataContext };
            PropertyInfo text = typeof(TextBox).GetProperty("Text");
            textBox.Text = (string)binding.ProvideValue(new Target { TargetObject = textBox, TargetProperty = text });
            Assert.Same(binding, textBox.GetBinding("Text"));
            return textBox;
        }

        [Fact]
        public void FollowsTheSourceAndTheDataContext()
        {
            var source = new Source { Name = "a" };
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
            Bind(new Binding("Name"), source).Text = "typed";
            Assert.Equal("typed", source.Name);

            var once = new Source { Name = "first" };
            TextBox textBox = Bind(new Binding("Name") { Mode = BindingMode.OneTime }, once);
            Assert.Equal("first", textBox.Text);
            once.Name = "second";
            Assert.Equal("first", textBox.Text);
        }

        [Fact]
        public void FormatsWithStringFormat()
        {
            TextBox textBox = Bind(new Binding("Name") { StringFormat = "<{0}>", Mode = BindingMode.OneWay }, new Source { Name = "x" });
            Assert.Equal("<x>", textBox.Text);
        }
    }
}
