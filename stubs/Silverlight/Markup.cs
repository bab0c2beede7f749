// Stand-in for the Silverlight runtime (System.Windows.Markup): only the members this project calls.
using System;

namespace System.Windows.Markup
{
    /// <summary>Names the property that an element's child elements and text go to.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }

    /// <summary>A {Name ...} value in XAML.</summary>
    public abstract class MarkupExtension
    {
        public abstract object ProvideValue(IServiceProvider serviceProvider);
    }

    /// <summary>The object and property a markup extension's value is for.</summary>
    public interface IProvideValueTarget
    {
        object TargetObject { get; }
        object TargetProperty { get; }
    }
}
