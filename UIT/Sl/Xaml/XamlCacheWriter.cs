/*
 * XamlCacheWriter reflects over object types to build and cache compiled property getters, then
 * uses them to walk an object graph and collect the CLR namespaces it touches. GetCachedAccessors
 * compiles one getter per readable, writable, non-indexed property that lacks XmlIgnore. For
 * binding containers, that getter returns the binding's string in place of the value.
 * FindNeededNamespaces recurses through lists and through each accessor's result, stopping at
 * values that WriteAsAttribute says can be written as text. The cache is a static dictionary
 * guarded by a lock.
 */
namespace UIT.Sl.Xaml
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
	using UIT.Markup;
    using System.ComponentModel;
    using System.Reflection;
    using System.Collections;
    using System.Windows.Markup;

    public class XamlCacheWriter
    {
        #region Variables ***********************************************************************************************************************************************************
        /// <summary>
        /// The cache is keyed by runtime type, and each entry is built once and then shared by all
        /// callers.
        /// </summary>
        static Dictionary<Type, IEnumerable<CacheAccessor>> accessors = new Dictionary<Type, IEnumerable<CacheAccessor>>();
        #endregion

        #region Methods *********************************************************************************************************************************************************
        public static IEnumerable<CacheAccessor> GetCachedAccessors(Type type)
        {
            // The whole lookup and build runs under the lock, so two threads asking for the same
            // new type cannot both add it, which would make Dictionary.Add throw.
            lock (accessors)
            {
                IEnumerable<CacheAccessor> cachedAccessors;
                if (accessors.TryGetValue(type, out cachedAccessors)) return cachedAccessors;

                #region Generate Property Accessors
                IList<CacheAccessor> typeAccessors = new List<CacheAccessor>();

                ParameterExpression obj = Expression.Parameter(type);
                // Binding containers get getters that consult GetBinding before reading the
                // property.
                bool isBindingContainer = typeof(IBindingContainer).IsAssignableFrom(type);
                var binding = Expression.Variable(typeof(Binding), "binding");

                object[] cpa = type.GetCustomAttributes(typeof(ContentPropertyAttribute), true);
                ContentPropertyAttribute contentProperty = null;
                // Only the first ContentPropertyAttribute found, inherited ones included, is used
                // to mark the content property.
                if (cpa != null && cpa.Length > 0) contentProperty = (ContentPropertyAttribute)cpa[0];

                foreach (PropertyInfo pi in type.GetProperties())
                {
                    // Only public properties that can be read and written, take no index and lack
                    // XmlIgnore are read back.
                    if (!pi.CanWrite || !pi.CanRead || pi.GetIndexParameters().Length > 0) continue;
                    if (pi.GetCustomAttributes(typeof(System.Xml.Serialization.XmlIgnoreAttribute), true).Length > 0) continue;

                    if (isBindingContainer)
                    {
                        // The generated getter amounts to binding = obj.GetBinding(name), then
                        // return binding == null ? (object)obj.Prop : binding.ToString(). The
                        // label's null default is never reached, because both branches return.
                        LabelTarget returnTarget = Expression.Label(typeof(object));
                        typeAccessors.Add(new CacheAccessor(pi.Name,
                            Expression.Lambda(typeof(Func<,>).MakeGenericType(type, typeof(object)),
                                Expression.Block(new[] { binding }, 
                                    Expression.Assign(binding, Expression.Call(obj, "GetBinding", null, Expression.Constant(pi.Name))),
                                    Expression.IfThenElse(
                                            Expression.Equal(binding, Expression.Constant(null)), 
                                            Expression.Return(returnTarget, Expression.Convert(Expression.Property(obj, pi), typeof(object))), 
                                            Expression.Return(returnTarget, Expression.Call(binding, "ToString", null))
                                        ), 
                                    Expression.Label(returnTarget, Expression.Constant(null))
                                ), 
                                obj
                            ).Compile(), contentProperty != null && pi.Name == contentProperty.Name)
                        );
                    }
                    else
                        typeAccessors.Add(new CacheAccessor(pi.Name, Expression.Lambda(Expression.Property(obj, pi), obj).Compile(), contentProperty != null && pi.Name == contentProperty.Name));
                }

                // The type is cached only after all its properties are processed. An exception
                // while compiling leaves it uncached, so the next call tries again.
                accessors.Add(type, typeAccessors);
                #endregion

                return typeAccessors;
            }
        }

        public static HashSet<string> FindNeededNamespaces(object obj, HashSet<string> result = null)
        {
            // Null is returned for a null object or one written as an attribute, so callers must
            // read null as nothing added rather than as an empty set.
            if (obj == null) return null;
            if (WriteAsAttribute(obj)) return null;

            // The set is created on the first object that needs it and then passed through every
            // recursive call.
            if (result == null) result = new HashSet<string>();

            IList propertyList = obj as IList;
            if (propertyList != null)
            {
                // This goes to the IList overload, because propertyList is statically typed as
                // IList.
                return FindNeededNamespaces(propertyList, result);
            }
            else
            {
                // The object's own namespace is recorded, then each property value is visited. For
                // example, a Button adds UIT.Controls, while its Text string adds nothing because
                // strings are written as attributes.
                result.Add(obj.GetType().Namespace);
                foreach (CacheAccessor ca in GetCachedAccessors(obj.GetType()))
                    FindNeededNamespaces(ca.Invoke(obj), result);

                return result;
            }
        }

        public static HashSet<string> FindNeededNamespaces(IList list, HashSet<string> result = null)
        {
            if (list == null) return null;
            // An empty list returns null, so the caller keeps whatever set it already had.
            if (list.Count == 0) return null;

            foreach (object o in list)
                result = FindNeededNamespaces(o, result) ?? result;

            return result;
        }

        /// <summary>
        /// This is true for primitives, enums, strings and any type whose TypeConverterAttribute
        /// names a converter able to produce a string. The callers in this class check for null
        /// before calling.
        /// </summary>
        public static bool WriteAsAttribute(object value)
        {
            TypeConverter converter = null;
            Type type = value.GetType();
            // Only a TypeConverterAttribute on the type can make an object text.
            object[] typeConverterAttribute = type.GetCustomAttributes(typeof(System.ComponentModel.TypeConverterAttribute), true);
            if (typeConverterAttribute != null && typeConverterAttribute.Length > 0)
                converter = (TypeConverter)Activator.CreateInstance(Type.GetType(((System.ComponentModel.TypeConverterAttribute)typeConverterAttribute[0]).ConverterTypeName));

            return value.GetType().IsPrimitive || value.GetType().IsEnum || value is string || (converter != null && converter.CanConvertTo(typeof(string)));
        }
        #endregion
    }
}
