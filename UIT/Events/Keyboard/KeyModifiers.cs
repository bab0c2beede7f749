using System;
using System.Windows.Input;
using UIT.Utils;

namespace UIT.Events.Keyboard {
    /// <summary>
    /// Specifies the modifier keys on the keyboard.
    /// </summary>
    [Flags]
    public enum KeyModifiers {
        /// <summary>
        /// Activates the shift key.
        /// </summary>
        Shift = 0x00010000,

        /// <summary>
        /// Activates the alt key.
        /// </summary>
        Alt = 0x00040000,

        /// <summary>
        /// Activates the control key.
        /// </summary>
        Control = 0x00020000
    }
}
