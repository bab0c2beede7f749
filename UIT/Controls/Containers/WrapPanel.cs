/*
 * A Panel that adds a stored Orientation value, which nothing in this class reads.
 */
namespace UIT.Controls.Containers {
    public class WrapPanel : Panel {
        private StackPanelOrientation _Orientation;
        public StackPanelOrientation Orientation {
            get { return _Orientation; }
            set { _Orientation = value; }
        }

    }
}
