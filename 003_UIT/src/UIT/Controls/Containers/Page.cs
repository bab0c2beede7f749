using UIT.Controls.Html;
using UIT.Controls.Filtering;

namespace UIT.Controls.Containers
{
    public class Page : Panel
    {
        /// <summary>
        /// The page title as plain text.
        /// </summary>
        public string Title { get; set; }
    }
}
