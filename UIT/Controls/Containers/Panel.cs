/*
 * Panel is a drawable control that owns a collection of child controls, reports itself as a
 * container, and looks up controls by id through the application's control finder. Because
 * Children is the markup content property, elements nested inside a Panel in markup fill that
 * collection.
 */
using System.Windows.Markup;
using UIT.VisualStates;

namespace UIT.Controls.Containers {
    [ContentProperty("Children")]
    public class Panel : DrawableControl, IContainer {
        /// <summary>
        /// The finder's result is cast straight to T, so a control of another type throws
        /// InvalidCastException.
        /// </summary>
        public T FindControl<T>(string id) where T : IControl {
            return (T)UIT.Context.Current.Application.ControlFinder.Find(id, this);
        }

        private IDisposableObservableCollection<IContainer, IControl> children;

        public Panel() {
            this.children = new ControlCollection<IControl>(this);
        }

        public IDisposableObservableCollection<IContainer, IControl> Children {
            get { return children; }
        }
        public override ControlType Type {
            get { return ControlType.Container; }
        }

        public override bool IsContainer {
            get { return true; }
        }

        /// <summary>
        /// Base cleanup runs first (bindings, metadata). The children are disposed once, and the
        /// field is then nulled, so a second Dispose skips them and Children returns null
        /// afterwards.
        /// </summary>
        public override void Dispose() {
            base.Dispose();
            if (children != null) {
                children.Dispose();
                children = null;
            }
        }
    }
}
