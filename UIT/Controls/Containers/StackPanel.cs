/*
 * A panel that carries a stacking orientation, which is vertical unless set otherwise.
 */
namespace UIT.Controls.Containers {
    public class StackPanel : Panel {
        public StackPanel() {
            Orientation = StackPanelOrientation.Vertical;
        }

        private StackPanelOrientation orientation;

        /// <summary>
        /// Plain field-backed property that raises no change notification.
        /// </summary>
        public StackPanelOrientation Orientation { 
            get { return orientation; }
            set { orientation = value; }
        }

    }
}
