/*
 * Attribute that marks a type to expose through generated JavaScript stubs, optionally with a
 * visibility.
 */
using System;

namespace JsStubGenerator
{
    /// <summary>
    /// Allowed on assemblies and classes and repeatable, so one assembly can list several types
    /// with separate attributes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = true)]
    public class ExposeTypeAttribute : Attribute
    {
        /// <summary>
        /// Each constructor sets only the values passed to it, and the rest keep their defaults;
        /// either property can also be set as a named argument.
        /// </summary>
        public ExposeTypeAttribute()
        {
        }
        public ExposeTypeAttribute(Type t)
        {
            this.Type = t;
        }
        public ExposeTypeAttribute(Type t, JsStubVisibility visibility)
        {
            this.Type = t;
            this.Visibility = visibility;
        }
        public ExposeTypeAttribute(JsStubVisibility visibility)
        {
            this.Visibility = visibility;
        }
        public Type Type
        {
            get;
            set;
        }
        public JsStubVisibility Visibility
        {
            get;
            set;
        }
    }
}
