using System.Windows;
using UIT.Controls.Template;

namespace UIT.Controls.Template {
    /// <summary>
    /// Represents a DataTemplate that specifies how to structure child items in an 
    /// item container. Template for the panel used to layout the items in an item container.
    /// </summary>
    public class ItemsPanelTemplate : DataTemplate {
        #region CONSTRUCTOR
        /// <summary>
        /// Initializes a new ItemsPanelTemplate.
        /// </summary>
        public ItemsPanelTemplate() {

        }
        #endregion
    }    
}
