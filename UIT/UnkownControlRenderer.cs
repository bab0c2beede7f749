/*
 * Fallback renderer that draws nothing itself and only passes each child of a container control to
 * the renderer that the manager picks for that child.
 */
using UIT.Controls;
using UIT.Controls.Containers;

namespace UIT
{
    public class UnkownControlRenderer : IControlRenderer
    {
        private RendererManager _Manager;
        public void Render(IControl control)
        {
            if (control == null) return;
            // Non-container controls produce no output.
            if (control.IsContainer)
            {
                // Assumes that any control reporting IsContainer implements IContainer<IContainer,
                // IControl>; otherwise the cast throws InvalidCastException.
                foreach (IControl child in ((IContainer<IContainer, IControl>)control).Children)
                {
                    // Initialize must have set Manager first, or this throws
                    // NullReferenceException for any container with children.
                    IControlRenderer childrenderer = Manager.GetRenderer(child, true);
                    childrenderer.Render(child);
                }
            }
        }

        public RendererManager Manager
        {
            get { return _Manager; }
            private set { _Manager = value; }
        }
        public void Initialize(RendererManager manager, object userObject)
        {
            Manager = manager;
        }
    }
}
