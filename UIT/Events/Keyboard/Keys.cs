using System;

namespace UIT.Events.Keyboard {
    /// <summary>
    /// A key: the low 16 bits hold the key code and the high bits the KeyModifiers flags.
    /// </summary>
    [Flags]
    public enum Keys {
        /// <summary>
        /// No key.
        /// </summary>
        None = 0,
        /// <summary>
        /// The mask of the key code.
        /// </summary>
        KeyCode = 0x0000FFFF,
        /// <summary>
        /// The shift modifier.
        /// </summary>
        Shift = (int)KeyModifiers.Shift,
        /// <summary>
        /// The control modifier.
        /// </summary>
        Control = (int)KeyModifiers.Control,
        /// <summary>
        /// The alt modifier.
        /// </summary>
        Alt = (int)KeyModifiers.Alt
    }
}
