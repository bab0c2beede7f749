/*
 * Describes a template whose content is set through XAML. CreateInstance builds a fresh copy of
 * that content for each call and wraps it with the given data context, so each generated control
 * binds to its own item.
 */
using System.Windows;
using System.Windows.Markup;
using System.ComponentModel;

namespace UIT.Controls.Template
{
    /// <summary>
    /// In XAML, the child content of a DataTemplate element is assigned to Template.
    /// </summary>
    [ContentProperty("Template")]
    public class DataTemplate : ITemplate
    {
        #region ITemplate Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public IControl CreateInstance(object context)
        {
            // Template must be set before this is called, or the call throws a
            // NullReferenceException. The context is passed to the constructor and also assigned
            // to DataContext.
            return new DataTemplateInstance(context, Template.CreateInstance()) { DataContext = context };
        }
        #endregion

        #region ITemplate Members


        private TemplateContent template;
        public TemplateContent Template
        {
            get { return template; }
            set { template = value; }
        }
        #endregion

        private object metadata;
        public object Metadata
        {
            get { return this.metadata; }
            set { this.metadata = value; }
        }
    }
}
