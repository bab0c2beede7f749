// Stand-in for the Silverlight runtime: the small XAML loader behind XamlReader.Load,
// Application.LoadComponent and ResourceDictionary.Source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace System.Windows.Markup
{
    public static class XamlReader
    {
        /// <summary>
        /// Element types resolve only through clr-namespace mappings, so markup that relies on the
        /// default Silverlight presentation namespace throws here, where Silverlight's
        /// XamlReader.Load accepts it. Errors this loader detects itself are XmlException, not the
        /// XamlParseException that Silverlight throws.
        /// </summary>
        public static object Load(string xaml)
        {
            return XamlLoader.Load(xaml, null);
        }
    }

    /// <summary>
    /// Elements are types named by "clr-namespace:NS;assembly=ASM"; attributes are properties,
    /// events (hooked to the root object's method of that name), "Owner.Property" static setters or
    /// {markup extensions}; child elements are property elements or go to the [ContentProperty].
    /// </summary>
    internal class XamlLoader
    {
        const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
        const string ClrNamespace = "clr-namespace:";

        private object root;

        /// <summary>Fills <paramref name="root"/> when given, else creates the root element's object.</summary>
        public static object Load(string xaml, object root)
        {
            var document = new XmlDocument();
            document.LoadXml(xaml);
            var loader = new XamlLoader { root = root };
            XmlElement element = document.DocumentElement;
            return loader.Fill(root ?? loader.Create(element), element);
        }

        private object Create(XmlElement element)
        {
            object result = Activator.CreateInstance(ResolveType(element.NamespaceURI, element.LocalName));
            if (root == null) root = result;
            return result;
        }

        private object Fill(object target, XmlElement element)
        {
            Type type = target.GetType();
            foreach (XmlAttribute attribute in element.Attributes)
            {
                if (attribute.Name == "xmlns" || attribute.Prefix == "xmlns" || attribute.NamespaceURI == XamlNamespace) continue;
                int dot = attribute.LocalName.IndexOf('.');
                if (dot > 0)
                {
                    Type owner = ResolveType(attribute.NamespaceURI.Length > 0 ? attribute.NamespaceURI : element.NamespaceURI, attribute.LocalName.Substring(0, dot));
                    MethodInfo setter = owner.GetMethod("Set" + attribute.LocalName.Substring(dot + 1), BindingFlags.Public | BindingFlags.Static);
                    if (setter == null) throw new XmlException("No attached property " + attribute.LocalName);
                    setter.Invoke(null, new[] { target, Value(attribute.Value, target, null, setter.GetParameters()[1].ParameterType, element) });
                    continue;
                }
                EventInfo eventInfo = type.GetEvent(attribute.LocalName);
                if (eventInfo != null)
                {
                    // Event attributes are wired to a method of that name on the root object, even
                    // when loading through XamlReader.Load. Silverlight's XamlReader.Load does not
                    // accept event attributes at all.
                    eventInfo.AddEventHandler(target, Delegate.CreateDelegate(eventInfo.EventHandlerType, root, attribute.Value));
                    continue;
                }
                PropertyInfo property = Property(type, attribute.LocalName);
                Assign(target, property, Value(attribute.Value, target, property, property.PropertyType, element));
            }
            foreach (XmlNode node in element.ChildNodes)
            {
                var child = node as XmlElement;
                if (child != null && child.LocalName.Contains('.'))
                {
                    PropertyInfo property = Property(type, child.LocalName.Substring(child.LocalName.IndexOf('.') + 1));
                    foreach (XmlElement item in child.ChildNodes.OfType<XmlElement>())
                        AddOrAssign(target, property, Fill(Create(item), item));
                }
                else if (child != null)
                {
                    object value = Fill(Create(child), child);
                    var dictionary = target as ResourceDictionary;
                    if (dictionary != null) dictionary.Add(child.GetAttribute("Key", XamlNamespace), value);
                    else AddOrAssign(target, ContentProperty(type), value);
                }
                else if (node.NodeType == XmlNodeType.Text || node.NodeType == XmlNodeType.CDATA)
                {
                    PropertyInfo property = ContentProperty(type);
                    AddOrAssign(target, property, Value(node.Value.Trim(), target, property, property.PropertyType, element));
                }
            }
            return target;
        }

        private static PropertyInfo Property(Type type, string name)
        {
            // The most derived one, where a property is hidden with "new".
            PropertyInfo property = type.GetProperties().FirstOrDefault(p => p.Name == name);
            if (property == null) throw new XmlException("No property " + name + " on " + type.FullName);
            return property;
        }

        private static PropertyInfo ContentProperty(Type type)
        {
            var attribute = (ContentPropertyAttribute)Attribute.GetCustomAttribute(type, typeof(ContentPropertyAttribute), true);
            if (attribute == null) throw new XmlException(type.FullName + " has no content property");
            return Property(type, attribute.Name);
        }

        /// <summary>A collection property gets the value added; any other is set.</summary>
        private static void AddOrAssign(object target, PropertyInfo property, object value)
        {
            var list = property.GetValue(target, null) as IList;
            if (list != null && !(value is IList)) list.Add(value);
            else Assign(target, property, value);
        }

        private static void Assign(object target, PropertyInfo property, object value)
        {
            if (value == null && property.PropertyType.IsValueType && Nullable.GetUnderlyingType(property.PropertyType) == null) return;
            property.SetValue(target, value, null);
        }

        /// <summary>An attribute's text: a {markup extension}'s provided value, or the text converted.</summary>
        private object Value(string text, object target, PropertyInfo property, Type type, XmlElement context)
        {
            if (text.StartsWith("{}")) return Convert(text.Substring(2), type, property);
            if (!text.StartsWith("{")) return Convert(text, type, property);
            List<string> parts = Split(text.Substring(1, text.Length - 2).Trim());
            string name = parts[0].Substring(0, (parts[0] + " ").IndexOf(' '));
            parts[0] = parts[0].Substring(name.Length).Trim();
            if (parts[0].Length == 0) parts.RemoveAt(0);
            int colon = name.IndexOf(':');
            string ns = context.GetNamespaceOfPrefix(colon > 0 ? name.Substring(0, colon) : "");
            name = name.Substring(colon + 1);
            Type extensionType = TryResolveType(ns, name + "Extension") ?? ResolveType(ns, name);
            List<string> positional = parts.Where(p => !IsNamed(p)).ToList();
            ConstructorInfo constructor = extensionType.GetConstructors().First(c => c.GetParameters().Length == positional.Count);
            object extension = constructor.Invoke(constructor.GetParameters()
                .Select((p, i) => Value(positional[i], null, null, p.ParameterType, context)).ToArray());
            foreach (string named in parts.Where(IsNamed))
            {
                int equals = named.IndexOf('=');
                PropertyInfo extensionProperty = Property(extensionType, named.Substring(0, equals).Trim());
                Assign(extension, extensionProperty, Value(named.Substring(equals + 1).Trim(), extension, extensionProperty, extensionProperty.PropertyType, context));
            }
            var markupExtension = extension as MarkupExtension;
            return markupExtension == null ? extension : markupExtension.ProvideValue(new ServiceProvider(target, property));
        }

        private static bool IsNamed(string part)
        {
            int equals = part.IndexOf('='), brace = part.IndexOf('{');
            return equals > 0 && (brace < 0 || equals < brace);
        }

        /// <summary>Splits on the commas that are not inside nested braces.</summary>
        private static List<string> Split(string text)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '{') depth++;
                else if (text[i] == '}') depth--;
                else if (text[i] == ',' && depth == 0)
                {
                    parts.Add(text.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            parts.Add(text.Substring(start).Trim());
            return parts;
        }

        /// <summary>
        /// Text to the target type: string, enum by name, the property's or the type's
        /// TypeConverter, then IConvertible.
        /// </summary>
        internal static object Convert(string text, Type type, MemberInfo member)
        {
            if (type.IsAssignableFrom(typeof(string))) return text;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum) return Enum.Parse(type, text, true);
            var attribute = member == null ? null : (TypeConverterAttribute)Attribute.GetCustomAttribute(member, typeof(TypeConverterAttribute), true);
            TypeConverter converter = attribute != null
                ? (TypeConverter)Activator.CreateInstance(Type.GetType(attribute.ConverterTypeName, true))
                : TypeDescriptor.GetConverter(type);
            if (converter.CanConvertFrom(typeof(string))) return converter.ConvertFrom(null, CultureInfo.InvariantCulture, text);
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        private static Type ResolveType(string ns, string name)
        {
            Type type = TryResolveType(ns, name);
            if (type == null) throw new XmlException("Unknown type " + name + " in " + ns);
            return type;
        }

        private static Type TryResolveType(string ns, string name)
        {
            if (ns == null || !ns.StartsWith(ClrNamespace)) return null;
            string[] parts = ns.Substring(ClrNamespace.Length).Split(';');
            string fullName = parts[0].Trim() + "." + name;
            string assemblyName = parts.Length > 1 ? parts[1].Substring(parts[1].IndexOf('=') + 1).Trim() : null;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assemblyName != null && assembly.GetName().Name != assemblyName) continue;
                Type type = assembly.GetType(fullName);
                if (type != null) return type;
            }
            return assemblyName == null ? null : Assembly.Load(assemblyName).GetType(fullName);
        }

        private class ServiceProvider : IServiceProvider, IProvideValueTarget
        {
            public ServiceProvider(object targetObject, PropertyInfo targetProperty)
            {
                TargetObject = targetObject;
                TargetProperty = targetProperty;
            }

            public object TargetObject { get; private set; }
            public object TargetProperty { get; private set; }

            public object GetService(Type serviceType)
            {
                return serviceType == typeof(IProvideValueTarget) ? this : null;
            }
        }
    }
}
