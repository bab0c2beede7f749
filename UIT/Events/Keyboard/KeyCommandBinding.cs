/*
 * Maps a key combination to a command name and argument, with the key code and the modifier flags
 * packed together in Key.
 */
using System.Windows.Input;
namespace UIT.Events.Keyboard
{
    public class KeyCommandBinding
    {
        public Keys Key { get; set; }
        public KeyModifiers Modifiers
        {
            get
            {
                // Masks out the key-code bits, which leaves only the modifier bits.
                return (KeyModifiers)(Key & ~Keys.KeyCode);
            }
            set
            {
                // Keeps the current key code and replaces all of the old modifier bits with the
                // new value.
                Key = (Keys)((int)(Key & Keys.KeyCode) | (int)value);
            }
        }
        public string CommandName { get; set; }
        public object CommandParameter { get; set; }
    }
}
