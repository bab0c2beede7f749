namespace UIT.Sl.Xaml
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Markup;
    using System.Xml.Linq;
    using UIT.Converters;
    using UIT.Markup;
    using UIT.Style;

    /// <summary>
    /// Writes an object tree as XAML that XamlReader.Load reads back. UIT.Markup is the default
    /// namespace, so a bound property written as its binding's text reads back as a Binding.
    /// </summary>
    public static class XamlXmlWriter
    {
        public static string WriteObject(object obj)
        {
            var assemblies = new Dictionary<string, string>();
            XElement root = Write(obj, assemblies);
            root.Add(new XAttribute("xmlns", NamespaceUri(typeof(Binding).Namespace, typeof(Binding).Assembly.GetName().Name)));
            int prefix = 0;
            // Every namespace the walk met gets a prefix on the root (FindNeededNamespaces does not
            // see content collections without a setter, such as Panel.Children).
            foreach (string ns in assemblies.Keys)
                if (ns != typeof(Binding).Namespace)
                    root.Add(new XAttribute(XNamespace.Xmlns + ("p" + prefix++), NamespaceUri(ns, assemblies[ns])));
            return root.ToString(SaveOptions.DisableFormatting);
        }

        private static string NamespaceUri(string ns, string assembly)
        {
            return "clr-namespace:" + ns + ";assembly=" + assembly;
        }

        /// <summary>
        /// Values that convert to text are attributes, other values property elements, and the
        /// content property's items child elements; null values and properties that cannot be set
        /// are left out, but for lists, whose items markup adds to the list the object holds.
        /// </summary>
        private static XElement Write(object obj, IDictionary<string, string> assemblies)
        {
            Type type = obj.GetType();
            assemblies[type.Namespace] = type.Assembly.GetName().Name;
            XNamespace ns = NamespaceUri(type.Namespace, assemblies[type.Namespace]);
            var element = new XElement(ns + type.Name);
            IEnumerable<CacheAccessor> accessors = XamlCacheWriter.GetCachedAccessors(type);
            foreach (CacheAccessor accessor in accessors.Where(a => !a.IsContentProperty))
            {
                object value = accessor.Invoke(obj);
                if (value == null || IsEmptyList(value)) continue;
                if (!(value is IList) && type.GetProperties().First(p => p.Name == accessor.Name).GetSetMethod() == null) continue;
                if (XamlCacheWriter.WriteAsAttribute(value)) AddAttribute(element, accessor.Name, value);
                else element.Add(new XElement(ns + (type.Name + "." + accessor.Name), WriteItems(value, assemblies)));
            }
            var content = (ContentPropertyAttribute)Attribute.GetCustomAttribute(type, typeof(ContentPropertyAttribute), true);
            if (content != null)
            {
                // A content property without a setter (Panel.Children) has no accessor.
                CacheAccessor accessor = accessors.FirstOrDefault(a => a.IsContentProperty);
                object value = accessor != null ? accessor.Invoke(obj) : type.GetProperties().First(p => p.Name == content.Name).GetValue(obj, null);
                if (value != null && XamlCacheWriter.WriteAsAttribute(value)) AddAttribute(element, content.Name, value);
                else if (value != null) element.Add(WriteItems(value, assemblies));
            }
            return element;
        }

        private static IEnumerable<XElement> WriteItems(object value, IDictionary<string, string> assemblies)
        {
            var list = value as IList;
            if (list == null) return new[] { Write(value, assemblies) };
            return list.Cast<object>().Where(item => item != null).Select(item => Write(item, assemblies)).ToList();
        }

        private static bool IsEmptyList(object value)
        {
            var list = value as IList;
            return list != null && list.Count == 0;
        }

        /// <summary>
        /// Colours and brushes through their converters' ToString, other values through their own
        /// TypeConverter; a value whose text is null (an empty Unit, a zero Thickness) is left out.
        /// </summary>
        private static void AddAttribute(XElement element, string name, object value)
        {
            string text;
            if (value is Brush) text = BrushConverter.ToString((Brush)value);
            else if (value is Color) text = ColorConverter.ToString((Color)value);
            else text = TypeDescriptor.GetConverter(value).ConvertToString(null, CultureInfo.InvariantCulture, value);
            if (text == null) return;
            // Text that starts with a brace but is no markup extension is escaped with "{}".
            if (text.StartsWith("{") && !(value is string && text.StartsWith("{Binding "))) text = "{}" + text;
            element.Add(new XAttribute(name, text));
        }
    }
}
