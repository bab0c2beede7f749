using UIT.Controls;
using UIT.Controls.Template;

namespace UIT.Controls.Template {
    /// <summary>
    /// Interface that defines a template
    /// </summary>
    public interface ITemplate {
        /// <summary>
        /// Gets or sets the template content of this instance.
        /// </summary>
        /// <value>The template.</value>
        TemplateContent Template { get; set; }
        /// <summary>
        /// Creates the instance with a given type context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        IControl CreateInstance(object context);

        /// <summary>
        /// Gets or sets the metadata associated to this instance.
        /// </summary>
        /// <value>The metadata.</value>
        object Metadata { get; set; }

    }
}
