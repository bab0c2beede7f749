/*
 * An internal control whose only behaviour is to report itself as a container of the
 * notification-container type.
 */
namespace UIT.Controls {
    internal class NotificationContainer : Control {
        public override bool IsContainer {
            get { return true; }
        }

        public override ControlType Type {
            get { return ControlType.NotificationContainer; }
        }
    }
}
