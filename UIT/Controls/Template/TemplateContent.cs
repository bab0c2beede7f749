/*
 * Keeps a visual tree and makes independent copies of it: the tree is written to XAML markup once,
 * and each CreateInstance call parses that markup into a new tree. The ContentProperty attribute
 * lets the tree be given as the element's content in markup.
 */
namespace UIT.Controls.Template
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Markup;
	using UIT.Controls;
    using UIT.Sl.Xaml;
    using UIT.Style;
    using System.Windows;

	[ContentProperty("VisualTree")]
	public class TemplateContent
	{
        #region Variables ***********************************************************************************************************************************************************
        /// <summary>
        /// Markup cache, filled on the first CreateInstance and never cleared, so a VisualTree
        /// assigned after that first call does not change later instances.
        /// </summary>
        private string template;
        #endregion
        #region Properties **********************************************************************************************************************************************************
        public IControl VisualTree
		{
			get;
			set;
		}
        #endregion

        #region Methods *************************************************************************************************************************************************************
        public IControl CreateInstance()
        {
            if(string.IsNullOrEmpty(template))
 				template = XamlXmlWriter.WriteObject(VisualTree);
            // Each call parses the markup again, so every instance is a separate tree.
            return (IControl)XamlReader.Load(template);
        }
		#endregion
    }
}
