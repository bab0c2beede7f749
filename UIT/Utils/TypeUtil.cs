/*
 * Reflection helpers that convert a value to the type of a property or parameter, and that turn a
 * method into a delegate. TryConvert passes a value through when it already fits. Otherwise it
 * tries converters from GetTypeConverters in order: first whatever GetTypeConverter gives for the
 * value, then one per TypeConverterAttribute on the target. Convert wraps TryConvert and can throw
 * on failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Linq;

namespace UIT.Utils
{
    public static class TypeUtil
    {
        public static TypeConverter GetTypeConverter(this object value)
        {
            // Returns null for every value, so the first entry of each converter list is null and
            // TryConvert skips it.
            return null;
        }

        public static IEnumerable<TypeConverter> GetTypeConverters(this object value, ParameterInfo targetParameter)
        {
            var converters = new List<TypeConverter>();
            converters.Add(value.GetTypeConverter());

            // Attributes are read with inherit set, and each converter type is resolved from the
            // attribute's type name and created with its parameterless constructor.
            var typeConverters = (TypeConverterAttribute[]) targetParameter.GetCustomAttributes(typeof(TypeConverterAttribute), true);
            if(typeConverters != null)
                foreach(TypeConverterAttribute tc in typeConverters)
                    converters.Add((TypeConverter) Activator.CreateInstance(Type.GetType(tc.ConverterTypeName)));

            return converters;
        }

        public static IEnumerable<TypeConverter> GetTypeConverters(this object value, PropertyInfo targetProperty)
        {
            var converters = new List<TypeConverter>();
            converters.Add(value.GetTypeConverter());

            var typeConverters = (TypeConverterAttribute[]) targetProperty.GetCustomAttributes(typeof(TypeConverterAttribute), true);
            if (typeConverters != null)
                foreach (TypeConverterAttribute tc in typeConverters)
                    converters.Add((TypeConverter) Activator.CreateInstance(Type.GetType(tc.ConverterTypeName)));

            return converters;
        }

        /// <summary>
        /// Returns true with the value unchanged when it already fits the property type; otherwise
        /// the first converter that can convert from the value's type wins. A null value is not
        /// converted.
        /// </summary>
        public static bool TryConvert(this object value, PropertyInfo targetProperty, out object convertedValue)
        {
            if(!value.NeedConversion(targetProperty.PropertyType))
            {
                convertedValue = value;
                return true;
            }

            // For example, the string "#fff" bound to a property marked
            // [TypeConverter(typeof(ColorConverter))] needs conversion. The null first entry is
            // skipped and ColorConverter accepts strings, so a Color is returned.
            foreach(var converter in value.GetTypeConverters(targetProperty))
            {
                if(converter != null && value != null && converter.CanConvertFrom(value.GetType()))
                {
                    // The single-argument ConvertFrom uses the current culture; a converter that
                    // accepts the type can still throw on a bad value.
                    convertedValue = converter.ConvertFrom(value);
                    return true;
                }
            }

            convertedValue = null;
            return false;
        }

        public static bool TryConvert(this object value, ParameterInfo targetParameter, out object convertedValue)
        {
            // Same steps as the property overload, using the parameter's declared type.
            if (!value.NeedConversion(targetParameter.ParameterType))
            {
                convertedValue = value;
                return true;
            }

            foreach(var converter in value.GetTypeConverters(targetParameter))
            {
                if(converter != null && value != null && converter.CanConvertFrom(value.GetType()))
                {
                    convertedValue = converter.ConvertFrom(value);
                    return true;
                }
            }

            convertedValue = null;
            return false;
        }

        public static object Convert(this object value, PropertyInfo targetProperty, bool throwException = false)
        {
            object retVal;
            // On failure with throwException false, null is returned.
            if (!value.TryConvert(targetProperty, out retVal) && throwException)
                throw new InvalidCastException(string.Format("Could not convert {0} to {1}", value, targetProperty.PropertyType));

            return retVal;
        }

        public static bool NeedConversion(this object value, Type targetType)
        {
            // IsInstanceOfType is false for null, so null always counts as needing conversion.
            return !targetType.IsInstanceOfType(value);
        }

        public static Delegate ToDelegate(this MethodInfo mi,object target)
        {
            if (mi == null) throw new ArgumentNullException("mi");

            Type delegateType;

            // For example, int Add(int, int) gives Func<int,int,int>, and void Log(string) gives
            // Action<string>.
            var typeArgs = mi.GetParameters()
                             .Select(p => p.ParameterType)
                             .ToList();

            // builds a delegate type
            if (mi.ReturnType == typeof(void))
            {
                delegateType = Expression.GetActionType(typeArgs.ToArray());
            }
            else
            {
                // The return type goes last, as Func expects.
                typeArgs.Add(mi.ReturnType);
                delegateType = Expression.GetFuncType(typeArgs.ToArray());
            }

            // creates a binded delegate if target is supplied
            return (target == null) ? Delegate.CreateDelegate(delegateType, mi)
                                    : Delegate.CreateDelegate(delegateType, target, mi);
        }
    }
}
