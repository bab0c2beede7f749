/*
 * MessageBox is a control that reports ControlType.MessageBox and holds no child controls.
 */
namespace UIT.Controls
{
    using UIT.Controls;

    public class MessageBox : Control
    {
        public override bool IsContainer
        {
            get { return false; }
        }

        public override ControlType Type
        {
            get { return ControlType.MessageBox; }
        }
    }
}
