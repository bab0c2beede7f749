// Stand-in for the Silverlight runtime (System.Windows): only the members this project calls.
namespace System.Windows
{
    public class UIElement
    {
    }
}
