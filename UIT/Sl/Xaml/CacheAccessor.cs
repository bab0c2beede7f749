/*
 * CacheAccessor pairs a property name with a compiled getter delegate and a flag marking the XAML
 * content property.
 */
namespace UIT.Sl.Xaml
{
    using System;
	using UIT.Markup;

    public class CacheAccessor
    {
        public CacheAccessor(string name, Delegate accessor, bool isContent)
        {
            Name = name;
            Accessor = accessor;
            IsContentProperty = isContent;
        }

        public string Name { get; private set; }

        public Delegate Accessor { get; private set; }

        public object Invoke(object target)
        {
            // DynamicInvoke calls the delegate late-bound, so the target must match the delegate's
            // parameter type.
            return Accessor.DynamicInvoke(target);
        }

        public bool IsContentProperty { get; private set; }
    }
}
