/*
 * Holds command names for mouse click and double-click, with static get/set pairs that read and
 * write those names on a control's Events.Mouse object, in the style of attached properties.
 */
using UIT.Controls;

namespace UIT.Events
{
	public class MouseEvents
	{
        public string Click { get; set; }
        public string DoubleClick { get; set; }


        /// <summary>
        /// A null control throws NullReferenceException, and the name is stored without checking it
        /// against any command.
        /// </summary>
        public static void SetClick(IControl control, string commandName)
        {
            control.Events.Mouse.Click = commandName;
        }
        public static string GetClick(IControl control)
        {
            return control.Events.Mouse.Click;
        }
        public static string GetDoubleClick(IControl control)
        {
            return control.Events.Mouse.DoubleClick;
        }
        public static void SetDoubleClick(IControl control, string commandName)
        {
            control.Events.Mouse.DoubleClick = commandName;
        }
    }
}
