/*
 * Groups a control's event sets; Mouse is created on construction.
 */
namespace UIT.Events
{
   public class Events
    {
        public Events()
        {
            Mouse = new MouseEvents();
        }

        public MouseEvents Mouse { get; private set; }
    }
}
