/*
 * Builds a control from template content supplied in XAML and binds the new control to a data
 * object.
 */
using System.Windows.Markup;
using UIT;
using UIT.Controls;
using UIT.Controls.Template;

namespace UIT.Controls.Template {
    /// <summary>
    /// ContentProperty lets XAML content inside the element be assigned to Template without naming
    /// the property.
    /// </summary>
    [ContentProperty("Template")]
    public class ControlTemplate : ITemplate
    {
        public TemplateContent Template { get; set; }
        public string ContainerName { get; set; }

        /// <summary>
        /// Template must be set, or this throws.
        /// </summary>
        public IControl CreateInstance(object context)
        {
            // Each call builds a new instance, then sets DataContext so the instance's bindings
            // resolve against the given context.
            IControl instance = Template.CreateInstance();
            instance.DataContext = context;
            return instance;
        }


        public object Metadata { get; set; }
    }


}
