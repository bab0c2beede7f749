
/*
 * A panel that also holds a title string for its page.
 */
namespace UIT.Controls.Containers
{
    public class Page : Panel
    {
        public string Title { get; set; }
    }
}
