/*
 * Typed base for renderers: Initialize records the manager, and the untyped Render forwards to the
 * typed one.
 */
using UIT.Controls;

namespace UIT
{
    public abstract class ControlRenderer<T> : IControlRenderer<T>
        where T : class, IControl
    {
        public RendererManager Manager
        {
            get;
            private set;
        }

        public virtual void Initialize(RendererManager manager, object userObject)
        {
            Manager = manager;
        }

        public abstract void Render(T control);

        public virtual void Render(IControl control)
        {
            // The as cast passes null when the control is not a T.
            Render(control as T);
        }
    }
}
